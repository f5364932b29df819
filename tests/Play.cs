using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the start: PlayerPrefs and the game's statics cleared, output captured,
/// typed commands through Program.Run.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "bottle-game-test-prefs.txt");
		PlayerPrefs.DeleteAll();
		foreach (FieldInfo f in typeof(MenuManager).Assembly.GetTypes().Where(t => !t.Name.Contains('<'))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly))
		{
			f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		}
		Console.SetOut(output);
	}

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines)
		{
			Program.Run(line);
		}
	}

	/// <summary>Starts the program with these prefs, waits for the menu and, for another scene, loads it.</summary>
	protected static void Open(string scene, params (string key, int value)[] prefs)
	{
		foreach ((string key, int value) in prefs)
		{
			PlayerPrefs.SetInt(key, value);
		}
		Program.Start();
		Run("wait 4.5");
		if (scene != "Main")
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
			Run("wait 0.04");
		}
		Assert.Equal(scene, Engine.scene);
	}

	protected static GameObject O(string name) => Engine.objects.First(o => o.name == name);
	protected static bool On(string name) => O(name).activeInHierarchy;
	protected static string Text(string name) => O(name).GetComponent<Text>().text;
	protected static float Fill(string name) => O(name).GetComponent<Image>().fillAmount;
	protected static int P(string key) => PlayerPrefs.GetInt(key);
	protected int Printed(string text) => output.ToString().Split(text).Length - 1;
}
