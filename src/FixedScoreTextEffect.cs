/*
 * Shows short-lived in-game text effects: a floating "+score" label above the car, one of eight
 * rating labels, a miss label, a speed-up image and a brief add-speed nudge. Other code drives it
 * only through the named messages wired in Awake. Each Show* method places a label, activates it,
 * starts an alpha tween and raises a flag. Update then raises that label each frame until it
 * reaches its target, where it hides the label and clears the flag.
 */
using System.Collections.Generic;
using DG.Tweening;
using player.Util.ngui;
using Song.Doodle;
using Song.Unity;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;

public class FixedScoreTextEffect : FixedUIForm
{
    /// <summary>
    /// Vertical anchor offsets where the rating and miss labels start and stop rising.
    /// </summary>
    private const float TextFrom = 0.72f;
    private const float TextTo = 0.75f;
    public float floatSpeed = 0.18f;
    public float specialSpeed = 0.1f;
    public float missSpeed = 0.1f;

    public bool isPlayFloat;
    public UIAnchor floatAnchor;
    public UILabel lbAddScore;

    public List<UIAnchor> anchors;
    public UIAnchor curAnchor;
    public bool isPlaySpecial;

    public UIAnchor missAnchor;
    public bool isPlayMiss;

    public GameObject goSpeedup;

    private float floatTargetY;
    private UIAnchor addSpeed;
    private Vector2 addSpeedFrom;

    public override void Awake()
    {
        base.Awake();
        // Replaces the inspector value so the rating label covers 0.72 to 0.75 in 0.5 s, the same
        // length as its fade-in: 0.03 / 0.5 = 0.06 per second.
        specialSpeed = Mathf.Abs(TextFrom - TextTo) / 0.5f;
        Type.showType = UIFormShowType.Normal;

        addSpeed = UnityHelper.FindTheChildNode(gameObject, "lb_add_speed").GetComponent<UIAnchor>();
        addSpeedFrom = addSpeed.relativeOffset;

        floatAnchor = UnityHelper.FindTheChildNode(gameObject, "label_score_02_jinbijia").GetComponent<UIAnchor>();
        lbAddScore = floatAnchor.GetComponent<UILabel>();

        // The order of this list decides which label ShowSpecial picks: good is 0 and incredible
        // is 7.
        anchors.Clear();
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_good").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_great").GetComponent<UIAnchor>());

        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_amazing").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_wonderful").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_fantastic").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_marvelous").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_awesome").GetComponent<UIAnchor>());
        anchors.Add(UnityHelper.FindTheChildNode(gameObject, "label_score_02_incredible").GetComponent<UIAnchor>());

        goSpeedup = UnityHelper.FindTheChildNode(gameObject, "img_speedup").gameObject;

        missAnchor = UnityHelper.FindTheChildNode(gameObject, "label_score_02_miss").GetComponent<UIAnchor>();

        // Each handler unboxes kv.Values directly, so a sender must pass an int for special and
        // floatScore and a bool for speedup; any other type throws InvalidCastException.
        ReceiveMessage("special", delegate(KeyValuesUpdate kv)
        {
            ShowSpecial((int)kv.Values);
        });

        ReceiveMessage("floatScore", delegate(KeyValuesUpdate kv)
        {
            ShowFloatScore((int)kv.Values);
        });

        ReceiveMessage("speedup", delegate(KeyValuesUpdate kv)
        {
            goSpeedup.SetActive((bool)kv.Values);
        });
        ReceiveMessage("miss", delegate(KeyValuesUpdate kv)
        {
            ShowMiss();
        });
        ReceiveMessage("addspeed", delegate(KeyValuesUpdate kv)
        {
            // Starts from the offset captured in Awake every time, so repeated messages replay the
            // same 0.03 rise over 0.5 s instead of drifting the label upward.
            addSpeed.AnchorTween(addSpeedFrom, addSpeedFrom + new Vector2(0, 0.03f), 0.5f, null, NguiExtensions.DeActiveType.UnActive, true, UITweener.Style.Once);
        });
    }

    private void ShowSpecial(int index)
    {
        // Only one rating label plays at a time: a label still rising is reset and hidden before
        // the new one starts.
        if (curAnchor != null)
        {
            curAnchor.relativeOffset.y = TextFrom;
            curAnchor.gameObject.SetActive(false);
        }

        // Shifts the incoming value by two and wraps past the end: with eight labels, 5 gives 3
        // (wonderful) and 10 gives 0 (good).
        index = (index - 2) % anchors.Count;
        curAnchor = anchors[index];
        isPlaySpecial = true;
        curAnchor.relativeOffset.y = TextFrom;
        curAnchor.gameObject.SetActive(true);

        curAnchor.gameObject.AddTweenAlpha(0, 1, 0.5f, UITweener.Style.Once);
    }

    private void ShowFloatScore(int score)
    {
        isPlayFloat = true;

        // The label starts at the car's screen position and stops 0.07 higher; at floatSpeed 0.18
        // that rise takes about 0.39 s, while the alpha tween runs 1.5 s.
        var from = GetFrom();
        floatAnchor.RePosition(from);

        lbAddScore.text = "+" + score;
        floatAnchor.gameObject.SetActive(true);
        floatTargetY = from.y + 0.07f;
        lbAddScore.gameObject.AddTweenAlpha(1, 0.2f, 1.5f, UITweener.Style.Once);
    }

    private Vector2 GetFrom()
    {
        // Projects the car to pixels with the main camera, divides by the screen size to get 0..1
        // fractions and adds 0.05 upward: a car at pixel (540, 960) on a 1080x1920 screen gives
        // (0.5, 0.55).
        var pos =
            Camera.main.WorldToScreenPoint(
                SingletonScript<Control.GameManager>.Instance.Car.carTrans.position);
        pos.x = pos.x / Screen.width;
        pos.y = pos.y / Screen.height + 0.05f;
        return pos;
    }

    private void ShowMiss()
    {
        isPlayMiss = true;
        missAnchor.gameObject.SetActive(true);
        missAnchor.relativeOffset.y = TextFrom;
        missAnchor.gameObject.AddTweenAlpha(0, 1, 0.5f, UITweener.Style.Once);
    }

    public override void Show(params object[] messages)
    {
        base.Show(messages);
        // Every effect label and the speed-up image start hidden, so only later messages make them
        // visible.
        for (int i = 0; i < cachedTransform.childCount; i++)
        {
            GameObjectHelper.SetActive(cachedTransform.GetChild(i), false);
        }
    }

    private void Update()
    {
        // Each step is scaled by frame time, so the rise takes the same time at any frame rate. On
        // reaching its target a label is hidden and parked at a rest offset, and the next Show*
        // call sets its starting offset again.
        if (isPlayFloat)
        {
            if (floatAnchor.relativeOffset.y < floatTargetY)
            {
                floatAnchor.relativeOffset.y += floatSpeed * Time.deltaTime;
            }
            else
            {
                isPlayFloat = false;
                floatAnchor.gameObject.SetActive(false);
                floatAnchor.relativeOffset.y = 0.45f;
            }
        }

        if (isPlayMiss)
        {
            if (missAnchor.relativeOffset.y < TextTo)
            {
                missAnchor.relativeOffset.y += missSpeed * Time.deltaTime;
            }
            else
            {
                isPlayMiss = false;
                missAnchor.gameObject.SetActive(false);
                missAnchor.relativeOffset.y = 0.6f;
            }
        }

        if (isPlaySpecial)
        {
            if (curAnchor.relativeOffset.y < TextTo)
            {
                curAnchor.relativeOffset.y += specialSpeed * Time.deltaTime;
            }
            else
            {
                isPlaySpecial = false;
                curAnchor.gameObject.SetActive(false);
                curAnchor.relativeOffset.y = 0.6f;
            }
        }
    }

    public override void Close()
    {
        base.Close();
        floatAnchor.gameObject.SetActive(false);
        missAnchor.gameObject.SetActive(false);
        // Uses Unity's object truth test, so nothing is hidden here before the first rating has
        // been shown.
        if (curAnchor)
        {
            curAnchor.gameObject.SetActive(false);
        }
    }

    public override void OnClick(GameObject go)
    {
    }
}
