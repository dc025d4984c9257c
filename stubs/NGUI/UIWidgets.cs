// Stand-in for NGUI (Tasharen's UI kit): the widgets, panel, slider and root; they keep every value set on them.
using UnityEngine;

/// <summary>A drawn rectangle: colour and a size in virtual pixels.</summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	/// <summary>Fits the BoxCollider on this object to the widget's size.</summary>
	public void ResizeCollider()
	{
		var box = GetComponent<BoxCollider>();
		if (box != null) box.size = new Vector3(width, height, 0f);
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Outline }
	public string text = "";
	public Effect effectStyle = Effect.None;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
}

/// <summary>The sprite sheet a UISprite draws from (art is not reproduced).</summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>Groups widgets; a higher depth draws (and takes touches) on top.</summary>
public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UISlider : MonoBehaviour
{
	/// <summary>Progress from 0 to 1.</summary>
	public float value;
}

/// <summary>
/// Scales the UI tree so the camera sees manualHeight virtual pixels from top to bottom: the game
/// sets FixedSizeOnMobiles and runs as on a mobile device (the height limits apply to other styles).
/// </summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling { FixedSizeOnMobiles = 2 }
	public Scaling scalingStyle;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	void Update()
	{
		float s = 2f / manualHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
