using System.Collections.Generic;
using UnityEngine;

namespace Song.Unity.UI
{
    /// <summary>
    /// Loads the forms (prefabs under this object, kept for the whole game) and keeps the back
    /// stack of open Page and Dialogue forms:
    /// - a form shown over another records it as its LastPage; a ReverseChange form freezes it; a
    ///   Page closes the dialogues on top and hides the pages under it (OnBack);
    /// - Fixed and TopCamera forms stay outside the stack and close with the form that was on top
    ///   when they were shown (when it closes or goes to the back); a Page shown closes the fixed
    ///   forms no open form owns;
    /// - back (Last, or a form's ClickBackKey) closes the form and returns to its LastPage: if that
    ///   is open under it, the forms above it close and it comes to the front (OnFront), else it is
    ///   shown again.
    /// </summary>
    public class UIManager : SingletonScript<UIManager>
    {
        /// <summary>
        /// Form name to prefab path (Resources).
        /// </summary>
        protected Dictionary<string, string> DicFormPaths = new Dictionary<string, string>();

        private readonly Dictionary<string, BaseUIForm> forms = new Dictionary<string, BaseUIForm>();

        private readonly List<BaseUIForm> stack = new List<BaseUIForm>();

        /// <summary>
        /// The live manager, or null; never creates one.
        /// </summary>
        internal static UIManager Live
        {
            get { return mInstance; }
        }

        private BaseUIForm Top
        {
            get { return stack.Count > 0 ? stack[stack.Count - 1] : null; }
        }

        public override void Awake()
        {
            base.Awake();
            // The forms live under this object and must survive the scene switch.
            DontDestroyOnLoad(gameObject);
            Init();
        }

        public virtual void Init()
        {
        }

        public virtual void PreLoadUI()
        {
        }

        /// <summary>
        /// Instantiates the named form under this object, hidden, unless it is already loaded.
        /// </summary>
        public BaseUIForm LoadUIForm(string name)
        {
            BaseUIForm form;
            if (forms.TryGetValue(name, out form))
            {
                return form;
            }
            string path;
            if (!DicFormPaths.TryGetValue(name, out path))
            {
                path = name;
            }
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                UnityEngine.Debug.LogError("UIManager: no form prefab at " + path);
                return null;
            }
            GameObject go = (GameObject)Instantiate(prefab);
            go.name = name;
            go.transform.SetParent(transform, false);
            go.SetActive(false);
            form = go.GetComponent<BaseUIForm>();
            forms[name] = form;
            return form;
        }

        public BaseUIForm Show(string name, params object[] messages)
        {
            BaseUIForm form = LoadUIForm(name);
            if (form != null)
            {
                ShowForm(form, messages);
            }
            return form;
        }

        public T Show<T>(string name, params object[] messages) where T : BaseUIForm
        {
            return Show(name, messages) as T;
        }

        private void ShowForm(BaseUIForm form, object[] messages)
        {
            if (form.Type.type == UIFormType.Fixed || form.Type.type == UIFormType.TopCamera)
            {
                form.owner = Top;
            }
            else if (stack.Contains(form))
            {
                CloseAbove(form);
            }
            else
            {
                while (form.Type.type == UIFormType.Page && Top != null && Top.Type.type == UIFormType.Dialogue)
                {
                    CloseTop();
                }
                BaseUIForm top = Top;
                form.lastPage = top;
                if (top != null && form.Type.showType == UIFormShowType.ReverseChange)
                {
                    top.Freeze();
                }
                if (form.Type.type == UIFormType.Page)
                {
                    foreach (BaseUIForm under in stack.ToArray())
                    {
                        if (under.gameObject.activeSelf)
                        {
                            under.OnBack();
                        }
                    }
                    CloseOwned(null);
                }
                stack.Add(form);
            }
            form.Show(messages);
        }

        /// <summary>
        /// The loaded form of that type, or null.
        /// </summary>
        public T GetPage<T>() where T : BaseUIForm
        {
            foreach (BaseUIForm form in forms.Values)
            {
                if (form is T)
                {
                    return (T)form;
                }
            }
            return null;
        }

        public void Close(string name)
        {
            BaseUIForm form;
            if (forms.TryGetValue(name, out form) && !form.IsClose())
            {
                form.Close();
            }
        }

        public void CloseAll()
        {
            while (stack.Count > 0)
            {
                CloseTop();
            }
            foreach (BaseUIForm form in new List<BaseUIForm>(forms.Values))
            {
                if (!form.IsClose())
                {
                    form.Close();
                }
            }
        }

        /// <summary>
        /// Closes the top form and goes back to its LastPage.
        /// </summary>
        public void Last()
        {
            if (Top != null)
            {
                Back(Top);
            }
        }

        /// <summary>
        /// The back key: handled by the top form.
        /// </summary>
        public void ClickBackKey()
        {
            if (Top != null)
            {
                Top.ClickBackKey();
            }
        }

        /// <summary>
        /// Closes form and returns to its LastPage.
        /// </summary>
        public void Back(BaseUIForm form)
        {
            BaseUIForm target = form.LastPage;
            form.Close();
            if (target == null || target == form)
            {
                return;
            }
            if (stack.Contains(target))
            {
                CloseAbove(target);
                target.OnFront();
            }
            else
            {
                ShowForm(target, new object[0]);
            }
        }

        private void CloseAbove(BaseUIForm form)
        {
            while (Top != form)
            {
                CloseTop();
            }
        }

        private void CloseTop()
        {
            BaseUIForm top = Top;
            top.Close();
            stack.Remove(top);
        }

        /// <summary>
        /// Whether a Dialogue stands in the stack above form (a fixed form: above its owner; with no
        /// owner, anywhere).
        /// </summary>
        internal bool Covers(BaseUIForm form)
        {
            for (int i = stack.IndexOf(form.owner ?? form) + 1; i < stack.Count; i++)
            {
                if (stack[i].Type.type == UIFormType.Dialogue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called by a closing form: it leaves the stack and the fixed forms it owns close.
        /// </summary>
        internal void OnFormClosed(BaseUIForm form)
        {
            stack.Remove(form);
            CloseOwned(form);
        }

        /// <summary>
        /// Closes the open fixed forms owned by owner; for null, those whose owner is not open.
        /// </summary>
        internal void CloseOwned(BaseUIForm owner)
        {
            foreach (BaseUIForm form in new List<BaseUIForm>(forms.Values))
            {
                if (form.IsClose() || (form.Type.type != UIFormType.Fixed && form.Type.type != UIFormType.TopCamera))
                {
                    continue;
                }
                if (owner != null ? form.owner == owner : (form.owner == null || form.owner.IsClose()))
                {
                    form.Close();
                }
            }
        }
    }
}
