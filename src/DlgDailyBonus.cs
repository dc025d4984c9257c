/*
 * Shows a six-slot daily reward popup and grants the pending rewards when it is dismissed. Awake
 * gathers each slot's widgets by child name, loads the DailyBonus rows from the model and draws
 * every slot's icon or gold amount once through InitUI. UpdateUI shades the slots from
 * GameContext's claimed_count and daily_count. The claim button and the back key both grant the
 * rows between those two counters, raise claimed_count to match, and then call UIManager.Last.
 */
using System.Collections.Generic;
using UnityEngine;
using Song.Unity.UI;
using jalriNor.Excel;
using Song.Unity;
using jalriNor.Cs;

public class DlgDailyBonus : PopUpUIForm {
    /// <summary>
    /// Awake fills these lists in slot order, so index i in each list and in dailyBonus refers to
    /// the same slot.
    /// </summary>
    public List<UISprite> iconRewardSkins;
    public List<UISprite> iconRewardGolds;
    public List<GameObject> imgGoldLights;
    public List<UILabel> lbGoldNums;
    public List<DailyBonus> dailyBonus;
    public List<GameObject> bgClaimeds, iconClaimedTicks, bgActives, iconActives; 

    public override void Awake() {
        base.Awake();
        Type.showType = UIFormShowType.Normal;

        iconRewardSkins.Clear();
        iconRewardGolds.Clear();
        lbGoldNums.Clear();
        // Child names carry the slot number 1 to 6, so list index 0 holds slot 1. The claim-state
        // names pad the number with a leading 0, so slot 3 finds DailyAward_richang_gou_03 while
        // its gold label is DailyAward_Label_count_3.
        for (int i = 1; i <= 6; i++) {
            UISprite itemIconSkin = UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_item_t" + i).GetComponent<UISprite>();
            UISprite itemIconGold = UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_gold_t" + i).GetComponent<UISprite>();
            UILabel itemLbGoldNum = UnityHelper.FindTheChildNode(gameObject, "DailyAward_Label_count_" + i).GetComponent<UILabel>();

            iconRewardSkins.Add(itemIconSkin);
            iconRewardGolds.Add(itemIconGold);
            lbGoldNums.Add(itemLbGoldNum);

            bgClaimeds.Add(UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_menban_0" + i).gameObject);
            iconClaimedTicks.Add(UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_gou_0" + i).gameObject);
            bgActives.Add(UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_huang_0" + i).gameObject);
            iconActives.Add(UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_qianlan_0" + i).gameObject);

            imgGoldLights.Add(UnityHelper.FindTheChildNode(gameObject, "DailyAward_richang_guang_" + i).gameObject);
        }

        dailyBonus.Clear();
        dailyBonus = SingletonScript<GameModel>.Instance.model.SelectAll<DailyBonus>();

        InitUI();
    }

    /// <summary>
    /// The model must return at least as many DailyBonus rows as there are skin icons (six),
    /// because row i is read for every slot. Gold rows show the coin icon, the glow and the
    /// "+count" label. Any other row shows a skin icon instead.
    /// </summary>
    private void InitUI() {
        for (int i = 0; i < iconRewardSkins.Count; i++) {
            DailyBonus singleDaily = dailyBonus[i];
            bool isGold = singleDaily.awardType.Equals("gold");

            iconRewardSkins[i].gameObject.SetActive(!isGold);
            iconRewardGolds[i].gameObject.SetActive(isGold);
            lbGoldNums[i].gameObject.SetActive(isGold);
            imgGoldLights[i].gameObject.SetActive(isGold);
            lbGoldNums[i].text = "+" + singleDaily.count;

            if (!isGold) {
                // The substring tests run in the order car, road, tail. An award type that matches
                // none of them keeps whatever sprite the icon already had.
                if (singleDaily.awardType.Contains("car")) {
                    iconRewardSkins[i].spriteName = SingletonScript<GameModel>.Instance.GetCar(singleDaily.awardType).iconName;
                } else if (singleDaily.awardType.Contains("road")) {
                    iconRewardSkins[i].spriteName = SingletonScript<GameModel>.Instance.GetRoad(singleDaily.awardType).iconName;
                } else if (singleDaily.awardType.Contains("tail")) {
                    iconRewardSkins[i].spriteName = SingletonScript<GameModel>.Instance.GetTail(singleDaily.awardType).iconName;
                }
            }
        }
    }

    /// <summary>
    /// Each slot takes one of three states. For example, with claimed_count 2 and daily_count 4,
    /// slots 0 and 1 show the claimed background and tick, slots 2 and 3 show the active background
    /// and icon, and slots 4 and 5 show neither. If daily_count is not above claimed_count, no slot
    /// is active.
    /// </summary>
    public override void UpdateUI() {
        base.UpdateUI();

        for (int i = 0; i < 6; i++)
        {
            if (i < GameContext.Instance.claimed_count) {
                bgClaimeds[i].SetActive(true);
                iconClaimedTicks[i].SetActive(true);
                bgActives[i].SetActive(false);
                iconActives[i].SetActive(false);
            } else if (i < GameContext.Instance.daily_count) {
                bgClaimeds[i].SetActive(false);
                iconClaimedTicks[i].SetActive(false);
                bgActives[i].SetActive(true);
                iconActives[i].SetActive(true);
            } else {
                bgClaimeds[i].SetActive(false);
                iconClaimedTicks[i].SetActive(false);
                bgActives[i].SetActive(false);
                iconActives[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only the unclaimed rows in [claimed_count, daily_count) are granted; with 2 and 4 it adds
    /// rows 2 and 3. Setting claimed_count to daily_count afterwards makes a second call grant
    /// nothing until daily_count grows.
    /// </summary>
    private void BtnClaimDaily() {
        for (int i = GameContext.Instance.claimed_count; i < GameContext.Instance.daily_count; i++)
        {
            AddBonus(dailyBonus[i]);
        }
        GameContext.Instance.claimed_count = GameContext.Instance.daily_count;
        SingletonScript<UIManager>.Instance.Last();
    }

    /// <summary>
    /// An award that is not gold names a road, a tail or a car, picked by substring as InitUI does.
    /// The unlock is saved to the model; a car is also queued so the unlock popup can show it.
    /// </summary>
    private void AddBonus(DailyBonus dailyBonus) {
        Singleton<FlurryLogger>.Instance.Daily_Bonus(dailyBonus.id);
        if (dailyBonus.awardType.Equals("gold")) {
            DataManager.Instance.AddGold(dailyBonus.count);
        } else if (dailyBonus.awardType.Contains("road")) {
            RoadConfig roadConfig = SingletonScript<GameModel>.Instance.GetRoad(dailyBonus.awardType);
            roadConfig.unlock = true;
            SingletonScript<GameModel>.Instance.model.Update(roadConfig);
        } else if (dailyBonus.awardType.Contains("tail")) {
            TailConfig tailConfig = SingletonScript<GameModel>.Instance.GetTail(dailyBonus.awardType);
            tailConfig.unlock = true;
            SingletonScript<GameModel>.Instance.model.Update(tailConfig);
        } else {
            // Any award that is not gold and contains neither road nor tail is handled here as a
            // car.
            CarConfig carConfig = SingletonScript<GameModel>.Instance.GetCar(dailyBonus.awardType);
            carConfig.unlock = true;
            SingletonScript<GameModel>.Instance.model.Update(carConfig);
            SingletonScript<RewardManager>.Instance.Enqueue(carConfig);
        }
    }

    /// <summary>
    /// The back key claims as well, so the popup cannot be left without granting the pending
    /// rewards.
    /// </summary>
    public override void ClickBackKey() {
        BtnClaimDaily();
    }

    public override void OnClick(GameObject go) {
        switch (go.name) {
            case "DailyAward_tanchuang_anniu":
                BtnClaimDaily();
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
