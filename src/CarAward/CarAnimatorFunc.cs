using Game;
using Song.Unity;
using Song.Unity.UI;

namespace CarAward
{
/// <summary>
/// Receives the end of the skin page's car run-out animation.
/// </summary>
public class CarAnimatorFunc : SingletonScript<CarAnimatorFunc>
{
	/// <summary>
	/// The car has run out: the skin page goes back to its last page and clicks work again.
	/// </summary>
	public void PaochuEnd()
	{
		GlobalData.Instance.frozeClick = false;
		SingletonScript<UIManager>.Instance.Back(SingletonScript<UIManager>.Instance.GetPage<PageSkin>());
	}
}
}
