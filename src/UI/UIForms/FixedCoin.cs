/*
 * Coin counter that animates its label whenever gold_count changes in GameContext. OnGoldChange
 * records the start and target values, and Update counts the label up or down over duration
 * seconds.
 */
using UnityEngine;
using jalriNor.Cs;
using Song.Unity.UI;
using jalriNor.Unity.GameObjects;

namespace UI.UIForms 
{
	public class FixedCoin : FixedUIForm 
	{
		UILabel lbNumCoin;

		bool showAnimation = false;

		int curNum, nextNum;
		float time;
        public bool showReduceAni = true;
		public float duration = .5f;

		public override void Awake ()
		{
			base.Awake ();
			panel.depth = 12;
            Type.showType = UIFormShowType.Normal;
			lbNumCoin = transform.FindComponent<UILabel>("gp_coin/bantouming/lb_num_coin");
			GameContext.Instance.RegisterKvListener<int> ("gold_count", OnGoldChange);
		}

        public override void UpdateUI() {
            base.UpdateUI();
       
            int gold = GameContext.Instance.gold_count;
            // While a count animation runs, UpdateUI leaves the label alone so it does not jump to
            // the final value.
            if (!showAnimation)
            {
                lbNumCoin.text = gold.ToString();
            }
        }

		void OnGoldChange (string key, int oldValue, int newValue, params object[] messages) 
		{
            // A new change restarts the count from oldValue, not from the number currently
            // displayed.
            if (showReduceAni || newValue > oldValue)
            {
    			curNum = oldValue;
    			nextNum = newValue;
    			showAnimation = true;
    			time = 0;
            }
            else 
            {
                lbNumCoin.text = newValue.ToString();
            }
		}

		void Update () 
		{
			if (showAnimation)
			{
				int gold = curNum;
				time += Time.deltaTime;
				if (time < duration)
				{
					// The count is linear. For example, 100 to 200 over .5 s shows 100 + (int)(200
					// * .25) = 150 at .25 s.
					gold = curNum + (int)((nextNum - curNum) / duration * time);
				}
				else 
				{
					gold = nextNum;
					showAnimation = false;
				}
				lbNumCoin.text = "" + gold;
			}
		}

        public override void OnClick(GameObject go) {

        }
	}
}
