/*
 * Each scene name is registered with Engine alongside a builder that Engine's scene switch runs
 * after dropping the objects not kept, so every visit rebuilds the scene. Script makes a script's
 * object and passes it to Wire, which fills its empty object fields by reflection; the builders
 * then add the components, children and values Wire cannot infer.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the editor's scene files and inspector would: each script on its own
/// object, each empty public field filled with a new object named after it, plus the components and
/// children that the scripts look up. Panels that the scripts open start hidden.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("Loading", Loading);
		Engine.Register("Main", Main);
		Engine.Register("GunSelection", GunSelection);
		Engine.Register("LevelSelection", LevelSelection);
		Engine.Register("buildings", Buildings);
	}

	static void Loading()
	{
		// Its Awake marks its object kept, so it outlives every scene switch until Engine.Reset.
		new GameObject("AdsCallerManager").AddComponent<AdsCallerManager>();
		Loading loading = Script<Loading>("Loading");
		Wire(loading.LoadingFillImage.gameObject.AddComponent<ImageLoadingS>());
	}

	static void Main()
	{
		new GameObject("MenuMusic").AddComponent<AudioSource>();
		// coinPanelTest is hidden, so the ScoreManager and RewardedVideo put on it below start
		// only once the panel is shown.
		MenuManager menu = Script<MenuManager>("MenuManager", "settingspanl", "quitpanel", "firstTimeRewardOnly", "coinPanelTest", "staminaPanel");
		Child(menu.PlayPanel, "PlayAnimation").AddComponent<Animator>().enabled = false;
		Child(menu.PlayPanel, "PlayButtons").SetActive(false);
		Stamina(menu.StaminaMain, menu.Btn_Stamina);
		Script<HomeBtnClickAd>("HomeBtnClickAd", "CrossPromoAdPanel");
		Wire(menu.coinPanelTest.AddComponent<ScoreManager>());
		menu.coinPanelTest.AddComponent<RewardedVideo>();
	}

	static void GunSelection()
	{
		new GameObject("MenuMusic").AddComponent<AudioSource>();
		GunSelection guns = Script<GunSelection>("GunSelection", "Gun2Buybtn", "Gun2Price", "LessCashPanel", "UnlockGunVideoPanel", "coinBuyPanel", "staminaPanel", "PurchasePanel");
		Stamina(guns.StaminaMain, guns.Btn_Stamina);
	}

	static void LevelSelection()
	{
		new GameObject("MenuMusic").AddComponent<AudioSource>();
		LevelSelection levels = Script<LevelSelection>("LevelSelection", "LoadingPanel", "coinBuyPanel", "videoBtn", "UnlockLevelVideoPanel", "staminaPanel");
		// ContinueBtns got two placeholder objects from Wire; they leave the scene and the field
		// becomes Buttons on the 20 LevelContinuebtns objects, interactable by default.
		Engine.objects.RemoveAll(o => o.name.StartsWith("ContinueBtns"));
		levels.ContinueBtns = Array.ConvertAll(levels.LevelContinuebtns, b => b.AddComponent<Button>());
		levels.speed = 20;
		// The tests expect a level to the left at x -10 and one to the right at x 10, with the
		// centred one at the origin.
		levels.Leftposition.position = new Vector3(-10, 0, 0);
		levels.rightposition.position = new Vector3(10, 0, 0);
		foreach (GameObject button in levels.LevelSelectionbtn)
		{
			button.AddComponent<Image>();
			button.transform.position = levels.Leftposition.position;
			// Lock is each button's first child, read by the tests through GetChild(0); it starts
			// inactive.
			Child(button, "Lock").SetActive(false);
		}
		Text counting = Child(levels.LoadingPanel, "counting").AddComponent<Text>();
		GameObject fill = Child(levels.LoadingPanel, "LoadingFill");
		fill.AddComponent<Image>();
		// counting and LoadingFill sit under the hidden LoadingPanel, so they are inactive until
		// it is shown.
		fill.AddComponent<ImageLoadingS>().counting = counting;
		Stamina(levels.StaminaMain, levels.Btn_Stamina);
		new GameObject("Scrollbar").AddComponent<Scrollbar>();
	}

	static void Buildings()
	{
		TopManagerGame game = Script<TopManagerGame>("TopManagerGame", "rateusPanel", "LevelCompletePanel", "LevelFailedPanel", "outofAmmo", "settingspanl");
		Script<GameManager>("GameManager");
		Drone("Level15Drone", game.L15Bottle1, game.L15Bottle2);
		Drone("Level20Drone", game.L20Bottle);
		PositionUp up = Script<PositionUp>("PositionUp");
		up.gameObject.AddComponent<Animator>();
		up.target.position = new Vector3(0, 5, 0);
		up.speed = 2;
		foreach (string name in new[] { "Cone_3", "Wheel01", "Windmill" })
		{
			new GameObject(name).AddComponent<autorotate>().rotatespeed = 5;
		}
		new GameObject("Bottle").AddComponent<RotateBottleMoveUp>();
	}

	static T Script<T>(string name, params string[] hidden) where T : MonoBehaviour, new()
	{
		// AddComponent runs Awake at once, so Awake sees the fields still null; Start, on the next
		// frame, sees them wired.
		T script = new GameObject(name).AddComponent<T>();
		Wire(script, hidden);
		return script;
	}

	/// <summary>
	/// Fills each empty public field that holds objects: a new object named after the field (20 for
	/// the level arrays, 4 level-20 bottles, 2 for the other arrays), with the field's component.
	/// </summary>
	static void Wire(MonoBehaviour script, params string[] hidden)
	{
		foreach (var field in script.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(script) == null))
		{
			Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
			if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				continue;
			}
			UnityEngine.Object Make(string name)
			{
				GameObject made = new GameObject(name);
				// Hiding goes by field name, so every element of a hidden array starts inactive.
				made.SetActive(!hidden.Contains(field.Name));
				if (type == typeof(GameObject))
				{
					return made;
				}
				// A Transform is taken, not added, since each GameObject already has one; other
				// types are added by reflection, which also runs their Awake.
				return type == typeof(Transform) ? made.transform : (UnityEngine.Object)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(made, null);
			}
			if (!field.FieldType.IsArray)
			{
				field.SetValue(script, Make(field.Name));
				continue;
			}
			// Example: LevelSelectionbtn gets 20 objects, LevelSelectionbtn[0] to [19], the names
			// Program.Click and the tests look up; L20Bottle gets 4, other arrays 2.
			Array items = Array.CreateInstance(type, field.Name == "L20Bottle" ? 4 : field.Name.StartsWith("Level") ? 20 : 2);
			for (int i = 0; i < items.Length; i++)
			{
				items.SetValue(Make(field.Name + "[" + i + "]"), i);
			}
			field.SetValue(script, items);
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// The child is active only while its parent is, and GetChild returns children in the order
		// they were added.
		child.transform.parent = parent.transform;
		return child;
	}

	static void Stamina(GameObject fill, GameObject button)
	{
		fill.AddComponent<Image>();
		button.AddComponent<Animator>().enabled = false;
	}

	static void Drone(string name, params GameObject[] bottles)
	{
		GameObject drone = new GameObject(name);
		drone.AddComponent<BezierMover>().enabled = false;
		foreach (GameObject bottle in bottles)
		{
			bottle.transform.parent = drone.transform;
			bottle.AddComponent<Rigidbody>().isKinematic = true;
		}
	}
}
