using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new game on a new install: an empty engine, no saved progress, the
/// scenes of the example host, and the log of the scripts and stand-ins captured.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter();

	private readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		EngineHost.Reset();
		Console.SetOut(log);
		GameParams.PUB_TYPE = PubType.GARVIVIO_ANDROID;
		GameState.GAMEPLAY = GameState.GameMode.NORMAL;
		MainMenuController.SCREEN = MainMenuController.MenuScreen.MAIN;
		StartLevelController.AFTER_LEVEL_FAILED = false;
		InterstitialManager.CB_COUNTER = -5;
		InterstitialManager.CB_COUNTER_FOR_MENU = 10;
		Scenes.Register();
	}

	public void Dispose() => Console.SetOut(console);

	/// <summary>Boots on the main menu, then loads gameplay on that one-based level.</summary>
	protected void Race(int level = 1)
	{
		EngineHost.Load("main_menu");
		GameParams.SELECTED_LEVEL = level;
		EngineHost.Load("gameplay");
		EngineHost.Step();
	}

	/// <summary>A race past its start, with the shop gone.</summary>
	protected void Playing(int level = 1)
	{
		Race(level);
		EngineHost.Run(5.1f);
		Assert.Equal(GameState.State.GAME_STATE_PLAY, GameState.CURRENT_STATE);
	}

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static GameObject Child(GameObject parent, string name) => GameUtils.FindChild(parent, name);

	protected static bool Shown(GameObject parent, string name) => Child(parent, name).activeSelf;

	protected static tk2dTextMesh Text(GameObject parent, string name) => Child(parent, name).GetComponent<tk2dTextMesh>();

	protected int Count(string line)
	{
		int n = 0;
		foreach (string l in log.ToString().Split('\n')) if (l.TrimEnd() == line) n++;
		return n;
	}

	protected void Logged(string line) => Assert.Contains(line + "\n", log.ToString().Replace("\r", ""));
}
