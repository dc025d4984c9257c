/*
 * Debug overlay that shows the name of the root object of the first loaded map.
 */
using Control;
using UnityEngine;

namespace UI.UIForms {
    public class FixedDebug : Song.Unity.UI.FixedUIForm {
        private UILabel lbRoadName;

        public override void OnClick(GameObject go) {

        }

        public override void Awake() {
            base.Awake();
            Type.showType = Song.Unity.UI.UIFormShowType.Normal;

            lbRoadName = gameObject.transform.Find("lb_road_name").GetComponent<UILabel>();
        }

        public void SetRoadName(string name) {
            // Strips the (Clone) suffix that Unity adds to instantiated objects.
            lbRoadName.text = name.Replace("(Clone)", string.Empty);
        }

        public override void Show(params object[] messages) {
            base.Show(messages);
            // Expects loadedMap to hold at least one map when the form is shown.
            Map firstMap = Song.Unity.SingletonScript<GameManager>.Instance.currentGameMode.loadedMap.First.Value;
            SetRoadName(firstMap.transform.root.name);
        }
    }

}
