/*
 * Base for NGUI pages driven by SdUIManager. The constructor loads the prefab under the UI root
 * chosen by life and page type, lets the subclass set itself up in OnInitiate, hooks NGUIClick
 * events to OnClick and leaves the page hidden. Show and Close toggle the object and activate or
 * release the page's TimeHandler events. They also notify registered widgets and start or cancel a
 * per-frame Update for them. LastPage holds the back link used by SdUIManager.Last, and its setter
 * refuses any link that would form a cycle.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using jalriNor.Unity;
using Song.Unity.GameObjects;
using Song.Unity;
using Song.Unity.UI;
using player.Util.ngui;
using SdExtension.ScreenEffect;

namespace brinenor.ui
{
    public abstract class AbsPage
    {

        public UILife life;
        public PageType pageType;
        public bool hasTopbar;
        public string prefabName;
        protected AbsPage(UILife life, PageType pageType, bool hasTopbar, string prefabName)
        {
            this.life = life;
            this.pageType = pageType;
            this.hasTopbar = hasTopbar;
            this.prefabName = prefabName;
            //必须在InstantiateUI 和 OnInitiate之间
            InstantiateUI();
            OnInitiate();
            InitNguiClick();
            mGameObject.SetActiveRecursively(false);
            
        }

        protected abstract void OnInitiate();

        AbsPage mLastPage;

        protected bool hideAdOnClose = true;

        UIAtlas mAtlas;
        /// <summary>
        /// 获取page中的atlas。
        /// </summary>
        /// <value></value>
        public UIAtlas atlas
        {
            get
            {
                if (mAtlas == null)
                {
                    mAtlas = panelTrans.GetComponentInChildren<UISprite>().atlas;
                }
                return mAtlas;
            }

        }

        //避免在GameObjectHelper中加入SetPreviousPage方法
        public virtual AbsPage LastPage
        {
            get
            {
                return mLastPage;
            }
            set
            {
                // The setter assigns the new link first so IsLoopLastPage can walk the new chain,
                // then restores the old link if it finds a cycle. Example: with A.LastPage = B,
                // setting B.LastPage = A walks B, A, B, meets B again and keeps B's old link.
                AbsPage ap = mLastPage;
                mLastPage = value;
                if (IsLoopLastPage())
                {
                    mLastPage = ap;
                }
            }
        }

        Dictionary<AbsPage, bool> vis = new Dictionary<AbsPage, bool>();
        /// <summary>
        /// Walks the LastPage chain from this page, marking each visited page in vis. Reaching null
        /// returns false, and revisiting any page returns true, even a cycle that does not pass
        /// through this page. vis is reused across calls and cleared at the start of each one.
        /// </summary>
        public bool IsLoopLastPage()
        {
            vis.Clear();
            vis[this] = true;
            AbsPage page = this;
            while (true)
            {
                page = page.LastPage;
                if (page == null)
                    return false;

                if (vis.ContainsKey(page) && vis[page])
                {
                    return true;
                }
                else
                {
                    vis[page] = true;
                }
            }
        }

        Transform mTransform;

        public Transform panelTrans
        {
            get
            {
                return GameObject.transform;
            }
        }

        UIStretch mStretch;
        /// <summary>
        /// 注意，这个组件是在最外层的面板上
        /// </summary>
        /// <value>The stretch panel.</value>
        public UIStretch stretchPanel
        {
            get
            {
                if (mStretch == null)
                {
                    mStretch = panelTrans.GetComponent<UIStretch>();
                }
                return mStretch;
            }
        }


        GameObject mGameObject;


        /// <summary>
        /// 只能通过InstantiateUI方法进行初始化
        /// </summary>
        public GameObject GameObject
        {
            get
            {
                // Every access makes sure the prefab exists, so the first use of GameObject or
                // panelTrans loads it.
                InstantiateUI();
                return mGameObject;
            }
        }

        UIPanel mPanel;
        /// <summary>
        /// 注意这是gameObject身上的组件
        /// </summary>
        /// <value>The panel.</value>
        public UIPanel panel
        {
            get
            {
                if (mPanel == null)
                {
                    mPanel = GameObject.GetComponent<UIPanel>();
                }
                return mPanel;
            }
        }

        /// <summary>
        /// 界面是否可见
        /// </summary>
        /// <value><c>true</c> if this instance is show; otherwise, <c>false</c>.</value>
        public bool IsShow
        {
            get
            {
                // Reflects the top object's own active flag, which Show and Close set recursively.
                return panelTrans.gameObject.active;
            }
        }
        public void InstantiateUI()
        {
            // Does the work only once; later calls return at once while mGameObject is set.
            if (mGameObject == null)
            {
              
                mGameObject = ResourcesMgr.Instance.GetObj(string.Empty,UIConfig.GetPrefabPath(prefabName),false);
                // Activated so the GetComponentsInChildren calls below include every child. The
                // constructor hides it again afterwards.
                mGameObject.SetActiveRecursively(true);
                UISprite sprite = mGameObject.GetComponentInChildren<UISprite>();
                if(sprite != null)
                {
                    mAtlas = sprite.atlas;
                }
                #region get ui root
                // Global pages go under the fixed root, local dialogs under the popup root, and
                // all other local pages under the normal root.
                if (life == UILife.Global)
                {
                    mGameObject.transform.SetParent(GetTTUIRoot().fixedRoot);
                }
                else
                {
                    if (pageType == PageType.Dialogue)
                    {
                        mGameObject.transform.SetParent(GetTTUIRoot().popupRoot);
                    }
                    else
                    {
                        mGameObject.transform.SetParent(GetTTUIRoot().normalRoot);
                    }

                }
                #endregion

                #region set local transform
                // Reset after parenting so the prefab sits at the root's origin with unit scale.
                mGameObject.transform.localEulerAngles = Vector3.zero;
                mGameObject.transform.localScale = Vector3.one;
                mGameObject.transform.localPosition = Vector3.zero;
                #endregion

                #region 对UI中的所有UIStretch进行uiCamera的绑定
                var stretchList = mGameObject.GetComponentsInChildren<UIStretch>();
                for (int i = 0; i < stretchList.Length; i++)
                {
                    // Stretch and anchor components on every child are pointed at the UI camera.
                    // Subclasses can replace that camera through GetUICamera.
                    stretchList[i].uiCamera = GetUICamera();
                }
                #endregion

                #region 对UI中的所有UIAnchor进行uiCamera的绑定
                var anchorList = mGameObject.GetComponentsInChildren<UIAnchor>();
                for (int i = 0; i < anchorList.Length; i++)
                {
                    anchorList[i].uiCamera = GetUICamera();
                }
                #endregion

                #region 全局界面不用销毁
                // Global pages are marked to survive scene loads, like the fixed root they hang
                // under.
                if (life == UILife.Global)
                {
                    var allTransforms = mGameObject.GetComponentsInChildren<Transform>();
                    for (int i = 0; i < allTransforms.Length; i++)
                    {
                        GameObject.DontDestroyOnLoad(allTransforms[i].gameObject);
                    }
                }
                #endregion

            }
        }

        /// <summary>
        /// 绑定NGUIClick的点击事件
        /// </summary>
        private void InitNguiClick()
        {
            // Only NGUIClick components on active objects are found. The constructor calls this
            // before it hides the prefab.
            var ns = GameObject.GetComponentsInChildren<NGUIClick>();
            for (int i = 0; i < ns.Length; i++)
            {
                ns[i].onOriginClick += this.OnClick;
            }
        }

        /// <summary>
        /// 添加非Button类的按钮添加该事件
        /// </summary>
        /// <param name="obj"></param>
        public virtual void OnClick(GameObject obj) { }

        protected bool isClearTimeEvent = true;
        public virtual void Show(params object[] parms)
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(true);
            }
            // isClearTimeEvent is passed to TimeHandler with the page's runtime type as key, and
            // Close releases the same key.
            TimeHandler.Instance.Active(GetType(), isClearTimeEvent);

            foreach (IWidget w in widgets.Values)
            {
                w.OnPageShow();
            }

            // Cancelling first keeps a repeated Show from scheduling a second per-frame Update.
            if (updateEvent != null)
            {
                updateEvent.Cancel();
            }
           updateEvent = TimeHandler.Instance.Default.ScheduleOnFrameUpdate(delegate(float time)
            {
                Update();
            });
        }

        ITimeEvent updateEvent;
       public void Update() 
       {
            // Widgets update in registration order, and only while the page's own object is
            // active.
            if (panelTrans.gameObject.activeSelf)
            {
                for (int i = 0; i < widgetsList.Count; i++)
                {
                    widgetsList[i].Update();
                }
            }
        }

       /// <summary>
       /// 关闭界面
       /// </summary>
       public virtual void Close()
        {
            if (GameObject != null)
            {
                GameObject.SetActiveRecursively(false);
            }

            if (hideAdOnClose)
            {
            }
            if (updateEvent != null)
            {
                updateEvent.Cancel();
            }
            TimeHandler.Instance.UnActive(GetType());

            foreach (IWidget w in widgets.Values)
            {
                w.OnPageClose();
            }
        }

       /// <summary>
       /// 获取ui相机
       /// </summary>
       /// <returns></returns>
        protected virtual Camera GetUICamera()
        {
            return TTUIRoot.Instance.uiCamera;
        }

       /// <summary>
       /// 每个面板自定义UIRoot
       /// </summary>
       /// <returns></returns>
        protected virtual TTUIRoot GetTTUIRoot()
        {
            return TTUIRoot.Instance;
        }

        Dictionary<string, IWidget> widgets = new Dictionary<string, IWidget>();
        List<IWidget> widgetsList = new List<IWidget>();

        /// <summary>
        /// 加入拆分的组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="widget"></param>
        /// <returns></returns>
        protected T RegisterWidget<T>(T widget) where T : IWidget
        {
            // Widgets are keyed by runtime type name, so registering two widgets of the same type
            // throws from Dictionary.Add.
            widgets.Add(widget.GetType().ToString(), widget);
            widgetsList.Add(widget);

            return widget;
        }
        public T GetWidget<T>() where T : IWidget
        {
            // The key is the static type T, so a widget registered under a derived type is not
            // found by its base type. A miss leaves widget null before the cast.
            var type = typeof(T);
            IWidget widget;
            widgets.TryGetValue(type.ToString(), out widget);
            return (T)widget;
        }

    }



}
