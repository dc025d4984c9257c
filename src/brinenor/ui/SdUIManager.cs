/*
 * Keeps one instance per page class and tracks a current page with back links. GetPage returns a
 * cached page by type name or builds a new one, caching it as global or local by its life.
 * ForceShow closes pages according to the new page's type, links the new page back to the previous
 * current page and shows it. Last closes the current page and reopens its back link. CloseAll and
 * ClearOnLoading close every cached page; ClearOnLoading also destroys local page objects and
 * drops them from the cache.
 */
using UnityEngine;
using System.Collections.Generic;
using Song.Unity.GameObjects;
using Song.Unity;
using jalriNor.Cs;
using jalriNor.Unity;
using Song.Unity.UI;

namespace brinenor.ui
{
    public class SdUIManager : jalriNor.Unity.GlobalSingletonScript<SdUIManager>
    {

        #region inner class

        /// <summary>
        /// Wraps an Action; Exceute invokes it and throws if the action is null.
        /// </summary>
        public class CallbackWrapper
        {
            private System.Action action;

            public CallbackWrapper(System.Action action)
            {
                this.action = action;
            }

            public void Exceute()
            {
                action();
            }
        }
        #endregion


        /// <summary>
        /// 设置默认显示界面
        /// </summary>
        /// <param name="page"></param>
        public void SetDefaultPage(AbsPage page)
        {
            defaultPage = page;
        }


        AbsPage _currentPage;
        public AbsPage CurrentPage
        {
            get
            {
                return _currentPage;
            }
            // Besides storing the page, the setter refreshes currentName and lastName, using the
            // text "null" when there is no page or no back link.
            set
            {
                _currentPage = value;
                if(value == null)
                {
                    currentName = "null";
                }
                else
                {
                    currentName = _currentPage.prefabName;
                }
                if (value == null || value.LastPage == null) { lastName = "null"; }
                else
                {
                    lastName =  value.LastPage.prefabName;
                }

            }
        }
        public string currentName;
        public string lastName;

        Dictionary<string, AbsPage> cacheGlobalPages = new Dictionary<string, AbsPage>();
        Dictionary<string, AbsPage> cacheLocalPages = new Dictionary<string, AbsPage>();
        AbsPage defaultPage;

        public T Show<T>(params object[] parms) where T : AbsPage, new()
        {
            return ForceShow<T>(false,parms);
        }

        /// <summary>
        /// 展示界面
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public T ForceShow<T>(bool forceShow = false,params object[] parms) where T : AbsPage, new()
        {
            AbsPage page = GetPage<T>();
            //当前界面在展示，则不进行显示
            if (page == CurrentPage && !forceShow)
            {
                return page as T;
            }

            switch (page.pageType)
            {
                //当全屏界面展示时，需要作如下的关闭
                case PageType.FullScreen:
                    // Example: with Home under DlgA, showing Shop closes DlgA, steps back to Home
                    // and closes Home too. Shop is then linked back to Home.
                    while (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                    {
                        CurrentPage.Close();
                        CurrentPage = CurrentPage.LastPage;
                    }
                    //将当前全屏界面关闭，在此之前，可能会有弹窗的出现（比如说，加载数据失败提示框等）
                    if (CurrentPage != null && CurrentPage.pageType == PageType.FullScreen)
                    {
                        CurrentPage.Close();
                    }
                    break;
                //弹窗界面展示时，需要关闭上一弹窗界面
                case PageType.Dialogue:
                    // Only one popup is open at a time. The new popup's back link skips the old
                    // popup and points at the page under it.
                    if (CurrentPage != null && CurrentPage.pageType == PageType.Dialogue)
                    {
                        CurrentPage.Close();
                        CurrentPage = CurrentPage.LastPage;
                        //不将上一界面设置为Last，使得关闭窗口时直接返回到主界面
                    }
                    break;
                //锚点界面不会使得当前界面的清空
                case PageType.Anchor:
                    break;
            }

            // A forced re-show of the current page keeps its back link.
            if (page.pageType != PageType.Anchor && page != CurrentPage)
            {
                //需要在CurrentPage被setter更新前，将CurrentPage设置为LastPage
                page.LastPage = CurrentPage;
                // Anchor pages never become current and get no back link, so they show over the
                // current page and Last ignores them.
                CurrentPage = page;
            }

            page.Show(parms);
            return page as T;
        }


        /// <summary>
        /// This method always return a instance of BasePage
        /// </summary>
        public T GetPage<T>() where T : AbsPage, new()
        {
            AbsPage page;
            string typename = typeof(T).ToString();
            //获取全局界面
            cacheGlobalPages.TryGetValue(typename, out page);

            if (page == null)
            {
                //获取本地界面
                cacheLocalPages.TryGetValue(typename, out page);
            }

            if (page == null)
            {
                // Constructing a page loads its prefab and runs its OnInitiate, so the first
                // request for each type pays that cost.
                page = new T();
            }

            // Storing the page on every call is what caches a newly built page.
            if (page.life == UILife.Global)
            {
                cacheGlobalPages[typename] = page;
            }
            else
            {
                cacheLocalPages[typename] = page;
            }
            return page as T;

        }


        private void Close<T>() where T : AbsPage,new()
        {
            AbsPage page = GetPage<T>();
            if (page != null)
            {
                page.Close();
            }
        }

        /// <summary>
        /// 返回上一界面
        /// </summary>
        public void Last()
        {
            // Does nothing at the start of the chain. The page it moves to keeps its own back
            // link, so repeated calls walk further back.
            if (CurrentPage != null && CurrentPage.LastPage != null)
            {
                CurrentPage.Close();
                if (CurrentPage.hasTopbar && !CurrentPage.LastPage.hasTopbar)
                {
                }
                //切换页面
                CurrentPage = CurrentPage.LastPage;
                if (CurrentPage != null)
                    CurrentPage.Show();
            }
        }

        /// <summary>
        /// 场景加载时会用到的方法
        /// </summary>
        public void ClearOnLoading()
        {
            
            CloseAll();
            // Loops over a copy of the keys, so a change to the dictionary during the loop cannot
            // break the enumeration.
            List<string> keys = new List<string>(cacheLocalPages.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                // Only local pages lose their objects; global pages stay cached and alive across
                // the scene load.
                Destroy(cacheLocalPages[keys[i]].GameObject);
            }
            cacheLocalPages.Clear();
            //清空最后界面指向，为的是防止场景之间调跳带来的影响
            CurrentPage = null;
        }

        public void CloseAll()
        {

            List<string> keys = new List<string>(cacheGlobalPages.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                cacheGlobalPages[keys[i]].Close();
            }
            keys = new List<string>(cacheLocalPages.Keys);
            for (int i = 0; i < keys.Count; i++)
            {
                cacheLocalPages[keys[i]].Close();
            }
            // Clears only the current page; every page's LastPage stays as it was.
            CurrentPage = null;
        }
    }
}
