/*
 * Popup whose only handled button, Popup_ok, opens the DlgIAP shop; drag, press and hover input is
 * ignored.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using jalriNor.Excel;
using jalriNor.Cs;

public class DlgNotEnoughGold : PopUpUIForm
{
    public override void Awake()
    {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;
    }

    public override void OnClick(GameObject go)
    {
        switch (go.name) {
            case "Popup_ok":
                // The shop is shown on top, and this popup does not close itself first.
                SingletonScript<UIManager>.Instance.Show("DlgIAP");
                break;
        }
    }

    public override void OnDrag(GameObject go, Vector2 delta)
    {

    }

    public override void OnPress(GameObject go, bool pressed)
    {

    }

    public override void OnHover(GameObject go, bool isOver)
    {

    }
}
