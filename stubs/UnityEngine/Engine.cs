// Stand-in for the Unity engine, not Unity itself: a plain engine that runs the game's scripts the way
// Unity would (objects, components, frames, coroutines, scenes), with only the members the scripts use.
// Engine is the host's side: the start registers scene builders with it and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object FindObjectOfType(Type type)
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>Active when it and all its parents are.</summary>
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			Engine.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;
		internal int frame;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine
	{
		/// <summary>Length of one frame in real time, and the fixed step.</summary>
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static string scene;
		/// <summary>Set by Application.Quit; the host ends the program.</summary>
		public static bool quit;
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static string pending;
		static int frameCount;
		static double fixedTime;

		public static void Register(string sceneName, Action build) => builders[sceneName] = build;

		/// <summary>Drops every object and coroutine, as a new run of the program starts.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			scene = pending = null;
			quit = false;
			fixedTime = 0;
			Time.time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			Advertisements.Advertisement.bannerShown = false;
		}

		internal static void LoadScene(string sceneName) => pending = sceneName;

		/// <summary>Every behaviour on an active object, enabled or not.</summary>
		public static List<MonoBehaviour> Behaviours() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

		/// <summary>Sends a message to each started behaviour that is enabled and on an active object.</summary>
		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					Call(b, message);
				}
			}
		}

		/// <summary>One frame: Start, FixedUpdate per fixed step of scaled time, Update, coroutines, LateUpdate, then a scene switch.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			Time.deltaTime = step;
			for (fixedTime += step * Time.timeScale; fixedTime >= step - 1e-6; fixedTime -= step)
			{
				Send("FixedUpdate");
			}
			Time.deltaTime = step * Time.timeScale;
			Send("Update");
			foreach (Coroutine c in routines.ToList())
			{
				if (c.frame < frameCount && (c.wait -= Time.deltaTime) <= 1e-5f)
				{
					Resume(c);
				}
			}
			Send("LateUpdate");
			if (pending != null)
			{
				Switch();
			}
		}

		static void Switch()
		{
			string name = pending;
			pending = null;
			if (!builders.TryGetValue(name, out Action build))
			{
				Console.WriteLine("error: scene " + name + " is not in the build");
				return;
			}
			objects.RemoveAll(o => !o.kept);
			routines.RemoveAll(c => !c.owner.gameObject.kept);
			scene = name;
			build();
			Console.WriteLine("scene " + name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			routines.Add(c);
			Resume(c);
			return c;
		}

		static void Resume(Coroutine c)
		{
			c.frame = frameCount;
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
			}
			if (!more)
			{
				routines.Remove(c);
				return;
			}
			c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0;
		}

		/// <summary>Calls a message such as Update by name, public or private, with no parameters, as Unity does.</summary>
		internal static void Call(Component target, string message)
		{
			(Type, string) key = (target.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method))
			{
				messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			}
			try
			{
				method?.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		/// <summary>A script's exception is printed and the frame goes on, as in Unity's log.</summary>
		public static void Report(Exception e)
		{
			Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
		}
	}
}
