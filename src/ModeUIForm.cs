/*
 * Challenge-mode selection screen. For the classic, speed and collect modes it shows a current
 * count and a maximum taken from GameModel. Awake looks up the six labels once, and UpdateUI
 * refills them.
 */
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;

public class ModeUIForm : FullScreenUIForm
{
    private UILabel classicMaxCount;
    private UILabel classicCurCount;
    private UILabel speedMaxCount;
    private UILabel speedCurCount;
    private UILabel wordMaxCount;
    private UILabel wordCurCount;

    public override void Awake()
    {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;

        classicMaxCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_classic_02").GetComponent<UILabel>();
        classicCurCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_classic_01").GetComponent<UILabel>();
        speedMaxCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_speed_02").GetComponent<UILabel>();
        speedCurCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_speed_01").GetComponent<UILabel>();
        wordMaxCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_collect_02").GetComponent<UILabel>();
        wordCurCount = UnityHelper.FindTheChildNode(gameObject, "label_challenges_02_collect_01").GetComponent<UILabel>();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // The current and maximum counts go to separate labels, and the maximum label carries the
        // slash: 3 out of 10 shows "3" and "/10".
        classicMaxCount.text = "/" + SingletonScript<GameModel>.Instance.GetMaxClassicCount();
        classicCurCount.text = SingletonScript<GameModel>.Instance.GetCurClassicCount().ToString();
        speedMaxCount.text = "/" + SingletonScript<GameModel>.Instance.GetMaxSpeedCount();
        speedCurCount.text = SingletonScript<GameModel>.Instance.GetCurSpeedCount().ToString();
        wordMaxCount.text = "/" + SingletonScript<GameModel>.Instance.GetMaxWordCount();
        wordCurCount.text = SingletonScript<GameModel>.Instance.GetCurWordCount().ToString();
    }

    #region BaseUIForm抽象方法

    public override void OnClick(GameObject go)
    {
        // Dispatches on the clicked object's name, so renaming a button in the prefab disconnects
        // it. Only the classic and speed entries open a page.
        switch (go.name)
        {
            case "challenges_02_houtui":
                break;
            case "challenges_02_classic_t":
                SingletonScript<UIManager>.Instance.Show("PageChallenge");
                break;
            case "challenges_02_speed_t":
                SingletonScript<UIManager>.Instance.Show("PageInGameSpeed");
                break;
            case "challenges_02_collect_t":
                break;
        }
    }

    #endregion

    #region 事件

    public override void OnDrag(GameObject go, Vector2 delta)
    {
    }

    public override void OnPress(GameObject go, bool pressed)
    {
    }

    public override void OnHover(GameObject go, bool isOver)
    {
    }

    #endregion
}
