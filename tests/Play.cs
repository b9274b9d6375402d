/*
 * Base class for every test class. It snapshots the game's mutable statics once and gives each
 * test instance its own preferences file and captured console. It also turns game commands into
 * helpers. Tests run one at a time because the statics, the console writer and the environment
 * variable are shared by the whole process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh: the scripts' static state as it was first, and a PlayerPrefs file of its own.
public abstract class Play
{
	/// <summary>
	/// Taken once, when the class is first used, from every static field in the game assembly that
	/// is neither const nor readonly. Restart writes these values back.
	/// </summary>
	static readonly (FieldInfo field, object value)[] statics = typeof(GameConstants).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		// A new GUID file name per test keeps saved progress from leaking between tests.
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		// Console output is redirected so Saw can search the log lines the game writes.
		Console.SetOut(output);
		Restart();
	}

	protected void Restart()
	{
		foreach (var (field, value) in statics)
		{
			field.SetValue(null, value);
		}
		// Statics are restored before the game starts, so startup code sees the first values.
		Game.Start();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Game.Do(command);
		}
	}

	// Through the menu and both selections into that level, with that vehicle, the level unlocked.
	protected static void Level(int level, int vehicle = 1)
	{
		// unlockedLevels is raised to the level so selecting it is allowed. Vehicle n takes n − 1
		// nextCar clicks, so vehicle 1 takes none.
		PlayerPrefs.SetInt(GameConstants.unlockedLevels, level);
		Do("click MainMenu.toVehicleSelection");
		for (int i = 1; i < vehicle; i++)
		{
			Do("click CharacterSelection.nextCar");
		}
		Do("click CharacterSelection.toLevelSelection", "click LevelSelection.selectLevel " + level, "click LevelSelection.toGamePlay");
	}

	protected static void Park(params string[] points)
	{
		foreach (string point in points)
		{
			Do("enter " + point, "click GamePlay.parkingBtn");
		}
	}

	/// <summary>
	/// First throws if no live object has a T component.
	/// </summary>
	protected static T Get<T>() => Engine.objects.Select(o => o.GetComponent<T>()).First(c => c != null);

	protected static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Searches everything written since construction, so earlier lines still match and order is
	/// not checked.
	/// </summary>
	protected void Saw(string text) => Assert.Contains(text, output.ToString());

	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
}
