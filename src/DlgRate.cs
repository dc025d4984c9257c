/*
 * Rating prompt. The rate button opens the platform rating flow, records GameContext.rate and goes
 * back a page; the close label only goes back.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using jalriNor.Excel;
using jalriNor.Cs;
using Song.Doodle;

public class DlgRate : PopUpUIForm {

	public override void Awake () {
		base.Awake (); 
        Type.showType = UIFormShowType.ReverseChange;
	}

    private void Rate() {
        DoodlePlatform.Rate();
        GameContext.Instance.rate = true;
        SingletonScript<UIManager>.Instance.Last();
    }

    /// <summary>
    /// This is left empty so the back key cannot dismiss the prompt.
    /// </summary>
    public override void ClickBackKey() {
    }

    public override void OnClick(GameObject go) {
        switch (go.name) {
            case "RateUs_tanchuang_anniu":
                Rate(); 
                break;
            case "RateUs_Label_x" :
				SingletonScript<UIManager>.Instance.Last();
                break;
        }
    }
}
