// Stand-in for NGUI, the menu library: widgets, buttons, click listeners, scale tweens, input, helpers.
// Not NGUI: only the members the game's scripts use. A click is an OnClick message that the host sends
// to an active object whose UIButton, if any, is enabled.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName = "";
	Type spriteType = Type.Simple;
	public virtual Type type { get { return spriteType; } set { spriteType = value; } }
}

public class UIProgressBar : UIWidget
{
	float mValue;

	/// <summary>Kept within 0..1, as NGUI keeps it.</summary>
	public float value { get { return mValue; } set { mValue = value < 0 ? 0 : value > 1 ? 1 : value; } }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour { }

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Disabled }

	/// <summary>NGUI tints the button for the state; the stand-in draws nothing.</summary>
	public void SetState(State state, bool instant) { }
}

public class UIButton : UIButtonColor
{
	bool clickable = true;

	/// <summary>Off when the component is disabled or the button was switched off; clicks then don't arrive.</summary>
	public bool isEnabled
	{
		get { return enabled && clickable; }
		set
		{
			if (clickable == value) return;
			clickable = value;
			SetState(value ? State.Normal : State.Disabled, true);
		}
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick()
	{
		if (onClick != null) onClick(gameObject);
	}
}

/// <summary>Scales its object from the scale it had to the target over the duration.</summary>
public class TweenScale : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1;
	float elapsed;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = duration <= 0 ? 1 : Mathf.Min(1, elapsed / duration);
		transform.localScale = from + (to - from) * f;
		if (f >= 1) enabled = false;
	}
}

public static class NGUITools
{
	/// <summary>An int in [min, max], both ends included.</summary>
	public static int RandomRange(int min, int max)
	{
		return min >= max ? min : Random.Range(min, max + 1);
	}
}
