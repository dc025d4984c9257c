/*
 * A full-screen form that builds one button per SpeedLevel record from the game model when it
 * wakes. Each button goes under a scroll container and is wired to that container's scroll view.
 * Each button's click component carries its level record, and UpdateUI refreshes every button
 * built this way. A click on the element named Speed_houtui closes the "PageInGameSpeed" page, and
 * drag, press and hover do nothing.
 */
using Song.Unity;
using Song.Unity.UI;
using Song.Unity.GameObjects;
using UnityEngine;
using System.Collections.Generic;
using jalriNor.Excel;

public class SpeedUIForm : FullScreenUIForm
{
    private const string goPath = "Prefabs/UIPrefab/SpeedLevelButton";
    private Transform scrollMaps;
    private UIScrollView uiScrollView;
    List<SpeedLevel> levels = new List<SpeedLevel>();
    private List<SpeedLevelButton> buttons = new List<SpeedLevelButton>();

    public override void Awake()
    {
        base.Awake();
        Type.showType = UIFormShowType.ReverseChange;
        scrollMaps = UnityHelper.FindTheChildNode(gameObject, "Speed_ScrollMaps");
        uiScrollView =
            UnityHelper.FindTheChildNode(gameObject, "SpeedMaps").GetComponent<UIScrollView>();
        // Both child lookups above must finish before this call, because LoadLevels parents each
        // button under scrollMaps and hands it uiScrollView.
        LoadLevels();
    }

    void LoadLevels()
    {
        levels.Clear();
        buttons.Clear();
        // Replaces the list object instead of filling it, so the Clear above only empties the
        // previous list.
        levels = SingletonScript<GameModel>.Instance.model.SelectAll<SpeedLevel>();
        for (int i = 0; i < levels.Count; i++)
        {
            // Each prefab instance is reparented and its local position, scale and rotation are
            // reset, so it starts at the container origin at unit size.
            GameObject go = SingletonScript<ResourcesMgr>.Instance.LoadGo(goPath, true);
            go.transform.SetParent(scrollMaps);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            UIStretch uiStretch = go.GetComponent<UIStretch>();
            // Stretching is measured against this form's root, and the NGUI drag component
            // forwards drags on the button to the shared scroll view.
            uiStretch.container = this.gameObject;
            var drag = go.GetComponent<UIDragScrollView>();
            drag.scrollView = uiScrollView;
            var click = go.GetComponent<NGUIClick>();
            // The i-th record goes to the i-th button, so buttons stays in the same order as
            // levels.
            click.obj = levels[i];
            var button = go.GetComponent<SpeedLevelButton>();
            button.UpdateButton();
            buttons.Add(button);
        }

        // childCount counts every child of scrollMaps, not only the buttons made here; with 20 or
        // fewer the view stays disabled.
        uiScrollView.enabled = scrollMaps.childCount > 20; //大于20时打开滑动
    }

    /// <summary>
    /// Refreshes buttons in build order; an empty level table leaves nothing to refresh.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].UpdateButton();
        }
    }

    /// <summary>
    /// Only one element name is handled; clicks on any other element fall through and do nothing.
    /// </summary>
    public override void OnClick(GameObject go)
    {
        switch (go.name)
        {
            case "Speed_houtui":
                SingletonScript<UIManager>.Instance.Close("PageInGameSpeed");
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
