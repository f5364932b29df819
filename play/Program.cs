// The start: does the host's part that Unity's player did. It builds each scene in code (Scenes.cs),
// loads "Loading", runs the engine stand-in's frames and takes typed commands on standard input:
// click [Type.]Method [number], wait S, set Type.field value, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
		}
	}

	/// <summary>A new run: every object dropped, then the first scene.</summary>
	public static void Start()
	{
		Engine.Reset();
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
		Engine.Frame();
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "wait")
		{
			for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); frames > 0 && !Engine.quit; frames--)
			{
				Engine.Frame();
			}
		}
		else if (words.Length >= 2 && words[0] == "click")
		{
			Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
		}
		else if (words.Length == 3 && words[0] == "set")
		{
			Set(words[1], words[2]);
		}
		else if (words.Length == 1 && words[0] == "show")
		{
			Show();
		}
		else if (words.Length > 0)
		{
			Console.WriteLine("commands: click [Type.]Method [number], wait S, set Type.field value, show, quit");
		}
	}

	/// <summary>
	/// Calls a public method of a behaviour on an active object, as its button would, then runs one frame,
	/// and one more when that frame loads a scene, so that the new scene has started. LevelSelect n runs
	/// only as a tap on level n's continue button would: when that button is shown and interactable.
	/// </summary>
	static void Click(string name, int number)
	{
		int dot = name.LastIndexOf('.');
		foreach (MonoBehaviour behaviour in Engine.Behaviours().Where(b => dot < 0 || b.GetType().Name == name.Substring(0, dot)))
		{
			MethodInfo method = behaviour.GetType().GetMethod(name.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
			if (method != null)
			{
				if (method.Name == "LevelSelect" && GameObject.Find("LevelContinuebtns[" + (number - 1) + "]")?.GetComponent<Button>()?.interactable != true)
				{
					Console.WriteLine("level " + number + "'s button is not shown or locked");
					return;
				}
				try
				{
					method.Invoke(behaviour, method.GetParameters().Length == 1 ? new object[] { number } : null);
				}
				catch (TargetInvocationException e)
				{
					Engine.Report(e.InnerException);
				}
				string scene = Engine.scene;
				Engine.Frame();
				if (Engine.scene != scene)
				{
					Engine.Frame();
				}
				return;
			}
		}
		Console.WriteLine("no behaviour in scene " + Engine.scene + " has " + name);
	}

	/// <summary>Sets a public field, static or on the scene's component of that type: what a shot or a hit reports.</summary>
	static void Set(string name, string value)
	{
		int dot = name.LastIndexOf('.');
		Type type = typeof(MenuManager).Assembly.GetType(dot < 0 ? name : name.Substring(0, dot));
		FieldInfo field = type?.GetField(name.Substring(dot + 1));
		object target = field == null || field.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (field == null || (!field.IsStatic && target == null))
		{
			Console.WriteLine("no public field " + name + " in scene " + Engine.scene);
			return;
		}
		field.SetValue(target, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
	}

	static void Show()
	{
		Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "scene {0}, time {1:0.00}, timeScale {2}, AudioListener.pause {3}, banner {4}",
			Engine.scene, Time.time, Time.timeScale, AudioListener.pause, Advertisement.bannerShown ? "shown" : "hidden"));
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			string state = o.name;
			if (o.GetComponent<Text>() is Text text) state += ", text \"" + text.text + "\"";
			if (o.GetComponent<Image>() is Image image) state += string.Format(CultureInfo.InvariantCulture, ", image {0:0.##} {1}", image.fillAmount, image.enabled ? "on" : "off");
			if (o.GetComponent<Button>() is Button button) state += ", interactable " + button.interactable;
			foreach (Behaviour b in new Behaviour[] { o.GetComponent<Animator>(), o.GetComponent<AudioSource>(), o.GetComponent<BezierMover>() }.Where(b => b != null))
			{
				state += ", " + b.GetType().Name + (b.enabled ? " on" : " off");
			}
			if (o.GetComponent<Rigidbody>() is Rigidbody body) state += ", kinematic " + body.isKinematic;
			if (o.transform.parent != null) state += ", parent " + o.transform.parent.gameObject.name;
			if (o.transform.position.magnitude > 0) state += ", position " + o.transform.position;
			if (o.transform.rotation.eulerAngles.magnitude > 0) state += ", rotation " + o.transform.rotation.eulerAngles;
			Console.WriteLine("  " + state);
		}
		Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
	}
}
