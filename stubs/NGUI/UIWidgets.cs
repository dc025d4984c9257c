// Stand-in for NGUI (Tasharen's UI kit): the widgets, panel, slider and root; they keep every value set on them.
using UnityEngine;

/// <summary>Anything with an alpha NGUI can fade: widgets and panels.</summary>
public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

/// <summary>A drawn rectangle: colour, draw depth and a size in virtual pixels.</summary>
public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = Mathf.Clamp01(value); } }

	/// <summary>Fits the BoxCollider on this object to the widget's size.</summary>
	public void ResizeCollider()
	{
		var box = GetComponent<BoxCollider>();
		if (box != null) { box.center = Vector3.zero; box.size = new Vector3(width, height, 0f); }
	}
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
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
public class UIPanel : UIRect
{
	public int depth;
	float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UISlider : MonoBehaviour
{
	/// <summary>Progress from 0 to 1.</summary>
	public float value;
}

/// <summary>Scales the UI tree so the camera sees activeHeight virtual pixels from top to bottom.</summary>
public class UIRoot : MonoBehaviour
{
	public enum Scaling { PixelPerfect, FixedSize, FixedSizeOnMobiles }
	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 720;
	public int minimumHeight = 320;
	public int maximumHeight = 1536;

	/// <summary>The game runs as on a mobile device, so FixedSizeOnMobiles behaves as FixedSize.</summary>
	public int activeHeight
	{
		get { return scalingStyle == Scaling.PixelPerfect ? Mathf.Clamp(Screen.height, minimumHeight, maximumHeight) : manualHeight; }
	}

	void Update()
	{
		float s = 2f / activeHeight;
		transform.localScale = new Vector3(s, s, s);
	}
}
