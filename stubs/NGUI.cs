// Small working replacement for NGUI (the UI library): the widgets, scroll parts and tweens that
// src/ calls. A label prints its new text; a tween runs from `from` to `to` over `duration` on the
// engine's clock.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, Center }
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public class AnchorPoint { public int absolute; }

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public Pivot pivot;
	public Color color = new Color(1, 1, 1, 1);

	int w = 100, h = 100;
	float aspect = 1;
	AspectRatioSource keep;

	public AspectRatioSource keepAspectRatio
	{
		get { return keep; }
		set { keep = value; aspect = (float)w / h; }
	}

	public int width
	{
		get { return w; }
		set { w = value; if (keep == AspectRatioSource.BasedOnWidth) h = Mathf2.Round(w / aspect); }
	}

	public int height
	{
		get { return h; }
		set { h = value; if (keep == AspectRatioSource.BasedOnHeight) w = Mathf2.Round(h * aspect); }
	}

	public Vector2 localSize => new Vector2(w, h);

	/// <summary>Width and height from the anchors: left to right, bottom to top.</summary>
	public void ResetAndUpdateAnchors()
	{
		if (rightAnchor.absolute != leftAnchor.absolute) w = rightAnchor.absolute - leftAnchor.absolute;
	}

	/// <summary>Size of the sprite's art; the placeholder art is 64 x 64.</summary>
	public virtual void MakePixelPerfect() { w = 64; h = 64; }

	static class Mathf2 { public static int Round(float f) => (int)System.Math.Round(f); }
}

public class UILabel : UIWidget
{
	public enum Overflow { ShrinkContent, ResizeHeight }

	public Overflow overflowMethod;
	string value = "";

	public string text
	{
		get { return value; }
		set
		{
			this.value = value;
			// Every text change prints a line, which NGUI's label does not do.
			Engine.Print($"label {name}: {value}");
			if (overflowMethod == Overflow.ResizeHeight) Layout();
		}
	}

	/// <summary>Lines of 20 characters, 30 pixels each.</summary>
	void Layout()
	{
		int lines = 0;
		// Height comes from counting 20-character lines here, not from the font as in NGUI; a
		// 45-character line counts as 3 lines, giving 90 pixels.
		foreach (string line in value.Split('\n')) lines += System.Math.Max(1, (line.Length + 19) / 20);
		height = lines * 30;
	}

	public void ResizeCollider() { if (overflowMethod == Overflow.ResizeHeight) Layout(); }
}

public class UISpriteData { public string name; }

public class UISprite : UIWidget
{
	public string spriteName;
	/// <summary>
	/// Always gives data named after spriteName, even with no atlas; NGUI looks the name up in the
	/// atlas.
	/// </summary>
	public UISpriteData GetAtlasSprite() => new UISpriteData { name = spriteName };
}

public class UI2DSprite : UIWidget { }

public class UIButton : MonoBehaviour { public bool isEnabled = true; }

public class UIPanel : MonoBehaviour
{
	public Vector2 viewSize = new Vector2(600, 300);
	public Vector2 GetViewSize() => viewSize;
}

public class UIScrollView : MonoBehaviour
{
	public UIPanel panel = new UIPanel();
	public UIWidget.Pivot contentPivot;
	/// <summary>
	/// Does nothing in this stub; NGUI's ResetPosition moves the content back to its starting
	/// place.
	/// </summary>
	public void ResetPosition() { }
}

public class UIScrollBar : MonoBehaviour { }

/// <summary>
/// Recenter does nothing here; NGUI's centers the view on the nearest child.
/// </summary>
public class UICenterOnChild : MonoBehaviour { public void Recenter() { } }

public class UIAnchor : MonoBehaviour { public Vector2 pixelOffset; }

/// <summary>Plays while enabled (forward unless reversed) and turns itself off at the end.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1;
	protected float factor;
	int direction = 1;

	protected UITweener() { enabled = false; }

	public void PlayForward() { direction = 1; enabled = true; }
	public void PlayReverse() { direction = -1; enabled = true; }
	public void ResetToBeginning() { factor = direction < 0 ? 1 : 0; Apply(); }

	void Update()
	{
		factor = System.Math.Clamp(factor + direction * Time.deltaTime / System.Math.Max(duration, 0.0001f), 0, 1);
		Apply();
		if (factor == (direction < 0 ? 0 : 1)) enabled = false;
	}

	protected abstract void Apply();
}

public class TweenAlpha : UITweener
{
	public float from, to = 1;
	public float value => from + (to - from) * factor;
	protected override void Apply() { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color.a = value; }
}

public class TweenColor : UITweener
{
	public Color from, to;
	public Color value => Color.Lerp(from, to, factor);
	protected override void Apply() { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Apply() => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenScale : UITweener
{
	public Vector3 from, to;
	protected override void Apply() => transform.localScale = Vector3.Lerp(from, to, factor);
}
