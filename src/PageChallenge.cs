/*
 * Classic-level list page. Awake fetches the levels from GameModel once and builds one button
 * prefab per level in a scrollable table. Show brings up the coin and back overlays and re-lays
 * the table three times over 0.2 s, refreshing every button. After 0.5 s it asks RewardManager to
 * show a reward; Close cancels that step if it has not run yet.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using Song.Unity;
using Song.Unity.UI;
using UnityEngine;
using Song.Unity.GameObjects;
using jalriNor.Unity.GameObjects;

public class PageChallenge : FullScreenUIForm
{
    private const string itemPath = "Prefabs/UIPrefab/ClassicLevelItem";

    private UIScrollView uiScrollView;
    private UITable table;

    private List<jalriNor.Excel.ClassicLevel> levels = new List<jalriNor.Excel.ClassicLevel>();
    private List<ClassicLevelButton> buttons = new List<ClassicLevelButton>();

    private GameObject bgScrollView;

    private Sequence seq;

    public override BaseUIForm LastPage { get { return SingletonScript<UIManager>.Instance.GetPage<PageMain>(); } }

    public override void Awake()
    {
        base.Awake();

        Type.showType = UIFormShowType.ReverseChange;

        uiScrollView = UnityHelper.FindTheChildNode(gameObject, "ScrollView").GetComponent<UIScrollView>();
        table = transform.FindComponent<UITable>("ScrollView/Table");
        bgScrollView = transform.Find("BgScrollView").gameObject;

        LoadLevels();
    }

    private void LoadLevels()
    {
        levels.Clear();
        buttons.Clear();

        levels = SingletonScript<GameModel>.Instance.GetClassicLevels();

        for (int i = 0; i < levels.Count; i++)
        {
            // After parenting, each item is reset to local origin, unit scale and no rotation, so
            // its placement comes from the table alone.
            var go = SingletonScript<ResourcesMgr>.Instance.LoadGo(itemPath, true);
            go.transform.SetParent(table.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;

            // Stretches the item to the background scroll area, then fits its collider to the new
            // widget size so taps cover the whole item.
            var stretch = go.GetComponent<UIStretch>();
            stretch.container = bgScrollView;
            stretch.Resize();

            UIWidget widget = go.GetComponent<UIWidget>();
            widget.ResizeCollider();

            UIDragScrollView uiDragScrollView = go.GetComponent<UIDragScrollView>();
            // Linking the item to the scroll view lets a drag that starts on an item scroll the
            // list.
            uiDragScrollView.scrollView = uiScrollView;

            NGUIClick click = go.GetComponent<NGUIClick>();
            // Stores the level on the item's click component, which ties each button to its own
            // level entry.
            click.obj = levels[i];

            var button = go.GetComponent<ClassicLevelButton>();
            button.UpdateButton();
            buttons.Add(button);
        }

        // Scrolling is on only when the table has more than 20 children; with 20 or fewer the list
        // stays fixed.
        uiScrollView.enabled = table.transform.childCount > 20;
    }

    #region BaseUIForm抽象方法

    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Challenge_houtui":
                ClickBackKey();
                break;
        }
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        
        SingletonScript<UIManager>.Instance.Show("FixedCoin");
        SingletonScript<UIManager>.Instance.Show("FixedBtnBack");

        // The table is laid out now, then again after 0.1 s and 0.2 s, with the buttons refreshed
        // on both delayed passes, so layout is redone over the following frames.
        table.Reposition();

        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
        {
            table.Reposition();
            UpdateButton();
        }).AppendInterval(0.1f).AppendCallback(() =>
        {
            table.Reposition();
            UpdateButton();
        });
        // Only the reward sequence is kept in seq. Killing the old one first means that showing
        // the page twice within 0.5 s runs the reward call once.
        killSeq();
        seq = DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
        {
            SingletonScript<RewardManager>.Instance.ShowRewardInstant();
        });
    }

    private void UpdateButton()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].UpdateButton();
        }
    }

    private void killSeq()
    {
        if (seq != null)
        {
            seq.Kill();
        }
    }

    public override void Close()
    {
        base.Close();

        killSeq();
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
