using System;
using brinenor.unity.extension;
using UnityEngine;

namespace Song.Unity.UI
{
    /// <summary>
    /// How a form behaves in UIManager: its kind and how it treats the forms under it.
    /// </summary>
    public class UIType
    {
        public UIFormType type;
        public UIFormShowType showType;
    }

    /// <summary>
    /// Base of every screen. UIManager opens and closes forms; Show refreshes the form (UpdateUI),
    /// taps, presses and drags on its BoxCollider nodes reach OnClick / OnPress / OnDrag unless the
    /// form is blocked (NGUIClick), and back (ClickBackKey) returns to LastPage.
    /// </summary>
    public class BaseUIForm : BaseMonoBehaviour
    {
        private UIType mType;

        public UIType Type
        {
            get
            {
                if (mType == null)
                {
                    mType = new UIType { type = FormType };
                }
                return mType;
            }
        }

        /// <summary>
        /// The kind each form class has.
        /// </summary>
        protected virtual UIFormType FormType
        {
            get { return UIFormType.Page; }
        }

        /// <summary>
        /// Page forms show the device banner while open unless this is false.
        /// </summary>
        public bool showBanner = true;

        protected UIPanel panel;

        private bool isOpen;
        private bool isFrozen;

        /// <summary>
        /// The Page or Dialogue form that was on top when UIManager showed this one.
        /// </summary>
        internal BaseUIForm lastPage;

        /// <summary>
        /// For Fixed and TopCamera forms: the form on top when this was shown; it closes with it.
        /// </summary>
        internal BaseUIForm owner;

        /// <summary>
        /// Where back goes from this form.
        /// </summary>
        public virtual BaseUIForm LastPage
        {
            get { return lastPage; }
        }

        public virtual void Awake()
        {
            panel = gameObject.AddMissingComponent<UIPanel>();
            BoxCollider[] colliders = GetComponentsInChildren<BoxCollider>(true);
            for (int i = 0; i < colliders.Length; i++)
            {
                NGUIClick click = colliders[i].gameObject.AddMissingComponent<NGUIClick>();
                click.onOriginClick += OnClick;
                click.onPress += OnPress;
                click.onDrag += OnDrag;
            }
        }

        /// <summary>
        /// Opens (or refreshes) the form: active, unfrozen, UpdateUI.
        /// </summary>
        public virtual void Show(params object[] messages)
        {
            isOpen = true;
            isFrozen = false;
            gameObject.SetActive(true);
            if (Type.type == UIFormType.Page)
            {
                DoodlePlatform.SetBanner(showBanner && !GameContext.Instance.adfree);
            }
            UpdateUI();
        }

        public virtual void Close()
        {
            isOpen = false;
            isFrozen = false;
            gameObject.SetActive(false);
            owner = null;
            if (UIManager.Live != null)
            {
                UIManager.Live.OnFormClosed(this);
            }
        }

        /// <summary>
        /// Frozen, or under an open Dialogue: every dialogue covers the forms under it (none is
        /// UIFormLucencyType.Penetrate), so their nodes take no touch.
        /// </summary>
        public bool IsBlocked
        {
            get { return isFrozen || (UIManager.Live != null && UIManager.Live.Covers(this)); }
        }

        public bool IsClose()
        {
            return !isOpen;
        }

        public virtual void UpdateUI()
        {
        }

        /// <summary>
        /// Back from this form: closes it and returns to LastPage. A page without a LastPage (e.g. the
        /// in-game HUD) stays; a dialogue always closes.
        /// </summary>
        public virtual void ClickBackKey()
        {
            if (LastPage != null || Type.type == UIFormType.Dialogue)
            {
                UIManager.Instance.Back(this);
            }
        }

        /// <summary>
        /// A ReverseChange form was shown over this one: it stays visible but ignores input.
        /// </summary>
        public virtual void Freeze()
        {
            isFrozen = true;
        }

        /// <summary>
        /// A page was shown over this one: it is hidden (still open) and its fixed forms close.
        /// </summary>
        public virtual void OnBack()
        {
            gameObject.SetActive(false);
            if (UIManager.Live != null)
            {
                UIManager.Live.CloseOwned(this);
            }
        }

        /// <summary>
        /// The forms over this one have closed: it is shown again (Show without messages).
        /// </summary>
        public virtual void OnFront()
        {
            Show();
        }

        public virtual void OnClick(GameObject go)
        {
        }

        public virtual void OnPress(GameObject go, bool pressed)
        {
        }

        public virtual void OnDrag(GameObject go, Vector2 delta)
        {
        }

        public virtual void OnHover(GameObject go, bool isOver)
        {
        }

        /// <summary>
        /// Calls handler with each message MessageCenter sends under type.
        /// </summary>
        protected void ReceiveMessage(string type, Action<KeyValuesUpdate> handler)
        {
            global::MessageCenter.AddMsgListener(type, handler);
        }

        /// <summary>
        /// Sends (key, value) to every receiver of type.
        /// </summary>
        public void SendMessage(string type, string key, object value)
        {
            global::MessageCenter.SendMessage(type, new KeyValuesUpdate(key, value));
        }
    }
}
