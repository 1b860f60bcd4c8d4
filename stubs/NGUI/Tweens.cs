// Stand-in for NGUI's tweens (NGUI is a paid asset, not on this machine).
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;
	bool forward = true;

	public void Play(bool forward) {
		this.forward = forward;
		enabled = true;
	}

	public void ResetToBeginning() {
		factor = forward ? 0f : 1f;
		OnUpdate(factor);
	}

	/// <summary>
	/// Only a linear, play-once tween is run here; NGUI's tweens also offer curves, easing, loop
	/// and ping-pong styles and a start delay.
	/// </summary>
	void Update() {
		float step = duration > 0f ? Time.deltaTime / duration : 1f;
		factor += forward ? step : -step;
		bool finished = forward ? factor >= 1f : factor <= 0f;
		factor = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
		OnUpdate(factor);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * factor;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor) {
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenColor : UITweener {
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float factor) {
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor) {
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
