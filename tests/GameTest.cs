// Each test starts the example host afresh, as a new process with no saved progress would, and plays
// its scenes through the player's taps (SendMessage, as an NGUI button does), keys and waits.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest() {
		Engine.Reset();
		foreach(Type t in typeof(GameController).Assembly.GetTypes())
			if(!t.ContainsGenericParameters)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if(!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		Scenes.Register();
	}

	protected static GameObject Find(string name) {
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, "no active object " + name);
		return go;
	}

	protected static void Call(string name, string method) {
		Find(name).SendMessage(method);
		Engine.Frame();
	}

	protected static void Call(string name, string method, object value) {
		Find(name).SendMessage(method, value);
		Engine.Frame();
	}

	// What the game prints (store pages, ad requests) while the action runs.
	protected static string Printed(Action action) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	// From the loading screen to the main menu.
	protected static void Launch() {
		Engine.LoadLevel(0);
		Wait(3);
		Assert.Equal("MainMenu", Engine.sceneName);
	}

	// From the loading screen through the menus into a stage, loaded and waiting for the touch to play.
	protected static void EnterStage(int mission, int stage) {
		Launch();
		Call("MainMenu", "Play");
		Wait(2);
		Call("Mission" + mission, "OnClick");
		Wait(2);
		Call("Stage" + stage, "OnClick");
		Wait(7);
		Assert.Equal("PlayScene", Engine.sceneName);
	}

	protected static GameSceneController Game { get { return Get<GameSceneController>("GameScene"); } }
}
