// Stand-in for NGUI's widgets and old-style slider (NGUI is a paid asset, not on this machine).
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text;
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UI2DSprite : UIWidget {
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour {
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	[SerializeField] float rawValue = 1f;

	// Kept in 0..1 as in NGUI; a change is sent to the receiver with the new value.
	public float sliderValue {
		get { return rawValue; }
		set {
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == rawValue) return;
			rawValue = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}
