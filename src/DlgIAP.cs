/*
 * Shop popup with five purchase slots whose prices and coin amounts come from the model's GoldItem
 * rows. Awake binds the five context and price labels by child name, and InitUI fills them once.
 * Show swaps the no-ads buy group and the no-ads marker from the adfree flag each time the shop
 * opens. OnClick maps buy buttons 1 to 5 to purchase indices 0 to 4 and completes them locally in
 * test builds.
 */
using System;
using UnityEngine;
using Song.Unity;
using Song.Unity.UI;
using jalriNor.Excel;
using jalriNor.Cs;
using Song.Doodle;
using System.Collections.Generic;

public class DlgIAP : PopUpUIForm {
	public List<UILabel> contexts;
	public List<UILabel> prices;

	private GameObject noAds;
	private GameObject gpBuyNoAds;
		
	public override void Awake() {
		base.Awake();

        noAds = UnityHelper.FindTheChildNode(gameObject, "shop_noads").gameObject;
        gpBuyNoAds = UnityHelper.FindTheChildNode(gameObject, "Shop_buy_5").gameObject;
        // Depth 11 sits below FixedCoin's panel at 12, so the coin counter is drawn above the
        // shop.
        panel.depth = 11;
        Type.showType = UIFormShowType.ReverseChange;

        contexts.Clear();
        prices.Clear();
        for (int i = 1; i <= 5; i++) {
            UILabel lbContext = UnityHelper.FindTheChildNode(gameObject, "Label_context_" + i).GetComponent<UILabel>();
            UILabel price = UnityHelper.FindTheChildNode(gameObject, "Label_price_" + i).GetComponent<UILabel>();
            contexts.Add(lbContext);
            prices.Add(price);
        }

        InitUI();
    }

	/// <summary>
	/// Row i fills label slot i, so the GoldItem table must have no more than five rows. Only rows
	/// of type gold get a context text; for example, count 500 gives "500 COINS". The other slots
	/// keep their authored text.
	/// </summary>
	private void InitUI () {
        List<GoldItem> goldItems = SingletonScript<GameModel>.Instance.model.SelectAll<GoldItem>();
        for (int i = 0; i < goldItems.Count; i++) {
            prices[i].text = goldItems[i].price_dollars;
            if (goldItems[i].type.Equals("gold")) {
                contexts[i].text = goldItems[i].count + " COINS";
            }
        }
    }

    public override void Show(params object[] messages) {
        base.Show(messages);
        
        gpBuyNoAds.SetActive(!GameContext.Instance.adfree);
        noAds.SetActive(GameContext.Instance.adfree);
    }

    public override void OnClick(GameObject go) {
		switch (go.name) {
			case "Shop_Label_x":
                SingletonScript<UIManager>.Instance.Last();
				break;
			case "Shop_buy_1":
				// In test builds, PurchaseSuccess is called directly with the same index as a
				// string, and the platform store is skipped.
				if (GameConfig.isTest) {
                    SingletonScript<Song.Doodle.UnityHandler>.Instance.PurchaseSuccess("0");
				} else {
                    DoodlePlatform.Purchase(0);
				}
				break;
			case "Shop_buy_2" :
				if (GameConfig.isTest) {
                    SingletonScript<Song.Doodle.UnityHandler>.Instance.PurchaseSuccess("1");
				} else {
                    DoodlePlatform.Purchase(1);
				}
				break;
			case "Shop_buy_3" :
				if (GameConfig.isTest) {
                    SingletonScript<Song.Doodle.UnityHandler>.Instance.PurchaseSuccess("2");
				} else {
                    DoodlePlatform.Purchase(2);
				}
				break;
            case "Shop_buy_4":
                if (GameConfig.isTest) {
                    SingletonScript<Song.Doodle.UnityHandler>.Instance.PurchaseSuccess("3");
                } else {
                    DoodlePlatform.Purchase(3);
                }
                break;
            case "Shop_buy_5":

                // Once ads are removed the button does nothing, on top of Show hiding its group.
                if (GameContext.Instance.adfree) {
                    return;
                }
				if (GameConfig.isTest) {
                    SingletonScript<Song.Doodle.UnityHandler>.Instance.PurchaseSuccess("4");
				} else {
                    DoodlePlatform.Purchase(4);
				}
				break;
		}
	}

	public override void OnDrag(GameObject go, Vector2 delta) {

	}

	public override void OnPress(GameObject go, bool pressed) {

	}

	public override void OnHover(GameObject go, bool isOver) {

	}
}
