// Runs the game scene as the example host does: one scene for the whole run, reloaded for each test.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	static bool started;
	/// <summary>What the first start wrote, and the popups it left.</summary>
	public static string StartLog;
	public static string[] StartPopups;

	/// <summary>A fresh scene through a scene load, its popups closed; the first call starts the engine.</summary>
	public static void Fresh()
	{
		Time.timeScale = 1f;
		UnityEngine.Advertisements.Advertisement.noFill = Heyzap.HeyzapAds.noFill = ChartboostSDK.Chartboost.noFill = false;
		if (!started)
		{
			started = true;
			StartLog = Log(() => { GameScene.Start(0); Frames(1); });
			StartPopups = Popups();
		}
		Log(() =>
		{
			foreach (var popUp in PopUps()) popUp.OnButtonClick();
			Application.LoadLevelAsync("Level");
			Frames(5);
		});
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++) EngineHost.RunFrame(1f / 60f);
	}

	public static string Log(Action action)
	{
		var writer = new StringWriter();
		var was = Console.Out;
		Console.SetOut(writer);
		try { action(); } finally { Console.SetOut(was); }
		return writer.ToString();
	}

	public static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

	public static GameObject Named(string name) => EngineHost.Scene.First(g => g.name == name);

	static PopUp[] PopUps() => EngineHost.Scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<PopUp>()).Where(p => p != null).ToArray();

	/// <summary>The titles of the open popups, oldest first.</summary>
	public static string[] Popups() => PopUps().Select(p => p.Title.text + ": " + p.Message.text).ToArray();
}
