// The example host (the engine's part: scenes, prefabs and the player's taps), read as typed commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	// PlayerPrefs' file is the engine's own setting (PLAYERPREFS_FILE, else its default).
	public static void Main() {
		Scenes.Register();
		Engine.LoadLevel(0);
		for(int i = 0; i < 3; i++)
			Engine.Frame();
		string line;
		while((line = Console.ReadLine()) != null) {
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if(w.Length > 0)
				Command(w);
		}
	}

	// Runs one command and at least one frame; a line that cannot be carried out is reported (one
	// line) and runs nothing.
	static void Command(string[] w) {
		string c = w[0];
		int n = w.Length;
		float f = 0, dy;
		KeyCode key;
		GameObject go = n > 1 ? GameObject.Find(w[1]) : null;
		if(c == "wait" && n == 2 && Float(w[1], out f))
			Engine.Run(Math.Max(f, Engine.frameTime));
		else if(c == "show" && n == 1) {
			Show();
			Engine.Frame();
		}
		else if(c == "key" && n == 2 && Enum.TryParse(w[1], true, out key) && Enum.IsDefined(key)) {
			Input.PressKey(key);
			Engine.Frame();
		}
		else if(c == "drag" && n == 3 && Float(w[1], out f) && Float(w[2], out dy)) {
			// The pressed finger moves that many pixels (right, up) in one frame.
			Input.MoveTouch(new Vector2(f, dy));
			Engine.Frame();
		}
		else if(!((c == "call" && (n == 3 || n == 4)) || ((c == "press" || c == "release") && n == 2) || (c == "slide" && n == 3 && Float(w[2], out f))))
			Console.WriteLine("unknown command: " + string.Join(" ", w));
		else if(go == null)
			Console.WriteLine("no active object named " + w[1]);
		else if(c == "slide" && go.GetComponent<UISlider>() == null)
			Console.WriteLine("no slider on " + w[1]);
		else {
			if(c == "call" && n == 3)
				go.SendMessage(w[2]);
			else if(c == "call")
				go.SendMessage(w[2], Value(w[3]));
			else if(c == "slide")
				go.GetComponent<UISlider>().sliderValue = f;
			else {
				// A press is one finger on the screen until its release.
				Input.touchCount = c == "press" ? 1 : 0;
				go.SendMessage("OnPress", c == "press");
			}
			Engine.Frame();
		}
	}

	static bool Float(string s, out float f) {
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
	}

	static object Value(string s) {
		int i;
		float f;
		if(int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
			return i;
		if(Float(s, out f))
			return f;
		return s;
	}

	// The scene's name, then each active label, sprite and slider. Widgets sit on untagged objects.
	static void Show() {
		Console.WriteLine("scene " + Engine.sceneName);
		foreach(GameObject go in GameObject.FindGameObjectsWithTag("Untagged")) {
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			UISlider slider = go.GetComponent<UISlider>();
			if(label != null && label.enabled)
				Console.WriteLine("label " + go.name + ": " + label.text);
			if(sprite != null && sprite.enabled)
				Console.WriteLine("sprite " + go.name + ": " + sprite.spriteName);
			if(slider != null && slider.enabled)
				Console.WriteLine("slider " + go.name + ": " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
