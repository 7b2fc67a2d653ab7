// The scenes, built in code as Unity would load them from the scene files: scene 0 is the main
// menu, scenes 1 to 30 share the mission layout. Every field of every component is assigned.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene in code for PlayerLoop, which Host points at Build. Every object is made with
/// new GameObject or through the helpers below, and its name matters because Host finds objects by
/// name when it carries out a typed line.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// World spot shared by the trigger group, the park area, its arrow and its target, so all four
	/// sit at (0, 0, 60).
	/// </summary>
	public static readonly Vector3 ParkSpot = new Vector3(0, 0, 60);
	/// <summary>
	/// Corners and CornerOffsets go by the same index: Corners[c] is placed at CornerOffsets[c].
	/// The truck colliders and the park trigger zones both use them, so each truck child has a zone
	/// of the same name at the same offset. The offset is taken from the truck in one case and from
	/// ParkSpot in the other; CornerFL, for example, lands at (-1.5, 1, 57) in the park.
	/// </summary>
	private static readonly string[] Corners = { "CornerFL", "CornerFR", "CornerRL", "CornerRR" };
	private static readonly Vector3[] CornerOffsets = { new Vector3(-1.5f, 1, -3), new Vector3(1.5f, 1, -3), new Vector3(-1.5f, 1, -15), new Vector3(1.5f, 1, -15) };

	/// <summary>
	/// Any level other than 0 builds the mission layout, so numbers outside 1 to 30 still load a
	/// mission. The level number changes only the park's earning.
	/// </summary>
	public static void Build(int level)
	{
		Console.WriteLine("loaded level " + level);
		if (level == 0)
			Menu();
		else
			Mission(level);
	}

	/// <summary>
	/// Makes a new object on each call and parents it, where null leaves it at the root. Only then
	/// does it set localPosition, so the offset is measured from the parent rather than from the
	/// world. A Transform is never added: the object's own transform is returned instead, cast
	/// through Component because T cannot be cast straight from Transform.
	/// </summary>
	private static T Add<T>(string name, GameObject parent = null, Vector3 localPosition = default) where T : Component, new()
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		go.transform.localPosition = localPosition;
		return typeof(T) == typeof(Transform) ? (T)(Component)go.transform : go.AddComponent<T>();
	}

	private static Text Label(string name) => Add<Text>(name);
	/// <summary>
	/// Numbers the names from 1, so Labels("BACK", 4) makes BACK1 to BACK4.
	/// </summary>
	private static Text[] Labels(string key, int count) => Enumerable.Range(1, count).Select(n => Label(key + n)).ToArray();
	private static GameObject Hidden(string name) { var go = new GameObject(name); go.SetActive(false); return go; }

	/// <summary>
	/// Sets the CanvasGroup's alpha and the object's active state together: alpha 1 and active when
	/// open, alpha 0 and inactive otherwise.
	/// </summary>
	private static GameObject Panel(string name, bool open)
	{
		var panel = Add<CanvasGroup>(name);
		panel.alpha = open ? 1 : 0;
		panel.gameObject.SetActive(open);
		return panel.gameObject;
	}

	/// <summary>
	/// All six menu components share the one MainMenu object. A Host line naming MainMenu therefore
	/// searches them in the order they were added, after the object's Transform, and the first one
	/// that holds the member wins.
	/// </summary>
	private static void Menu()
	{
		var main = new GameObject("MainMenu");
		var menu = main.AddComponent<MainMenuManager>();
		main.AddComponent<LanguageSystem>();
		var language = main.AddComponent<LanguageManager>();
		var money = main.AddComponent<MoneySystem>();
		main.AddComponent<ADSManager>();
		main.AddComponent<ChartMenu>();

		menu.Menu = Panel("Menu", true);
		menu.Missions = Panel("Missions", false);
		menu.Settings = Panel("Settings", false);
		menu.Garage = Panel("Garage", false);
		menu.earnMoneyMenu = Panel("earnMoneyMenu", false);
		menu.GarageFreeMoneyMenu = Panel("GarageFreeMoneyMenu", false);
		// Makes thirty buttons, Level1 to Level30, one for each mission scene, each with a child
		// Text that shows its number.
		menu.Levels = Enumerable.Range(1, 30).Select(n =>
		{
			var button = Add<Image>("Level" + n).gameObject;
			Add<Text>("Text", button).text = n.ToString();
			return button;
		}).ToArray();
		menu.lockSprite = new Sprite { name = "lock" };
		menu.unlockSprite = new Sprite { name = "unlock" };
		menu.LevelTextColor1 = Color.white;
		menu.LevelTextColor2 = Color.gray;
		menu.MissionsStatus = Label("MissionsStatus");
		menu.CompletedMissionsT = Label("CompletedMissionsT");
		menu.Loading = Hidden("Loading");
		menu.EngButton = Add<Image>("EngButton").gameObject;
		menu.TrButton = Add<Image>("TrButton").gameObject;
		menu.FrButton = Add<Image>("FrButton").gameObject;
		menu.RusButton = Add<Image>("RusButton").gameObject;
		menu.SelectedLangColor = Color.green;
		menu.UnSelectedLangColor = Color.white;
		menu.FaceMoneyAmount = 500;
		menu.VideoMoneyAmount = 250;
		menu.FacebookButton1 = Add<Image>("FacebookButton1");
		menu.FacebookButton2 = Add<Image>("FacebookButton2");
		menu.FacebookButtonI = Add<Image>("FacebookButtonI");
		menu.WatchVideoButton = Add<Image>("WatchVideoButton");
		menu.WatchVideoButtonI = Add<Image>("WatchVideoButtonI");
		menu.NotPressFace = menu.NotPressWatchVideo = menu.NotPressI = Color.white;
		menu.PressFace = new Color(0.2f, 0.4f, 1);
		menu.PressWatchVideo = new Color(1, 0.5f, 0);
		menu.PressI = Color.gray;

		menu.Camera = new GameObject("Camera").transform;
		menu.Camera.position = new Vector3(0, 10, -20);
		menu.CameraMoveSpeed = 50;
		// Places five camera spots along x at 10 * (n - 1), from CameraPosition1 at (0, 3, -8) to
		// CameraPosition5 at (40, 3, -8). Their count matches the five truck prices and
		// TruckCount.
		menu.CameraPositions = Enumerable.Range(1, 5).Select(n => Add<Transform>("CameraPosition" + n, null, new Vector3(10 * (n - 1), 3, -8))).ToArray();
		menu.BuyedColor = Color.white;
		menu.BuyColor = Color.yellow;
		menu.SelectedColor = Color.green;
		menu.TrucksPrice = new[] { 0, 1000, 2500, 5000, 10000 };
		menu.TruckCount = 5;
		menu.GarageStatus = Label("GarageStatus");
		menu.BuyButton = Add<Image>("BuyButton");
		menu.BuyButtonText = Label("BuyButtonText");
		menu.PriceT = Label("PriceT");

		// Menu labels are named after their keys. The Level part is left empty but not null, as
		// the mission scene does in reverse with MainMenu.
		language.mainMenu = new LanguageManager.MainMenu
		{
			MissionsCompletedT = Label("MISSIONS_COMPLETED"),
			GarageT = Label("GARAGE"),
			ShareFacebookT = Label("SHARE_ON_FACEBOOK"),
			WatchVideoT = Label("WATCH_VIDEO"),
			LanguageT = Label("LANGUAGE"),
			PriceT = Label("PRICE"),
			LoadingT = Label("LOADING"),
			Back = Labels("BACK", 4),
			FreeMoneyT = Labels("FREE_MONEY", 2),
			MoneyT = Labels("MONEY", 2),
			MissionsT = Labels("MISSIONS", 2),
			SettingsT = Labels("SETTINGS", 2)
		};
		language.level = new LanguageManager.Level();
		money.MainMoneyT1 = Label("MainMoneyT1");
		money.MainMoneyT2 = Label("MainMoneyT2");
	}

	/// <summary>
	/// Builds the mission layout: a GameManager with five trucks, a parking target with four
	/// trigger zones, and a traffic car on a square path.
	/// </summary>
	private static void Mission(int level)
	{
		var manager = new GameObject("GameManager");
		var game = manager.AddComponent<GameManager>();
		manager.AddComponent<LanguageSystem>();
		var language = manager.AddComponent<LanguageManager>();
		game.Camera = Add<RCCCarCamera>("Camera");
		game.HornButton = Add<RCCUIController>("HornButton");
		game.Loading = Hidden("Loading");
		game.Pause = Hidden("Pause");
		game.PlayerUI = new GameObject("PlayerUI");
		// Makes five trucks, each set inactive after its children are made. Only the first truck's
		// horn source is handed to the GameManager.
		for (int t = 1; t <= 5; t++)
		{
			var truck = new GameObject("Truck" + t);
			var horn = Add<AudioSource>("HornAudio", truck);
			if (t == 1)
				game.HornAudioSorce = horn;
			for (int c = 0; c < 4; c++)
				Add<Collider>(Corners[c], truck, CornerOffsets[c]).transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			truck.SetActive(false);
			game.Trucks.Add(truck);
		}
		language.mainMenu = new LanguageManager.MainMenu();
		language.level = new LanguageManager.Level
		{
			PausedT = Label("PAUSED"),
			RestartT = Label("RESTART"),
			ResumeT = Label("RESUME"),
			MissionCompletedT = Label("MISSION_COMPLETED"),
			TimeT = Label("TIME"),
			EarningsT = Label("EARNINGS"),
			NextT = Label("NEXT"),
			LoadingT = Label("LOADING"),
			MainMenuT = Labels("MAIN_MENU", 2)
		};

		// The trigger zones are children of this object, so their world spots are ParkSpot plus
		// the corner offsets.
		var triggers = Add<MultiScript>("Triggers", null, ParkSpot);
		triggers.tag = "Triggers";
		triggers.reclineFloor = new MultiScript.reclinefloor { direction = MultiScript.reclinefloor.Direction.rY };
		triggers.playerPrefs = new MultiScript.Prefs();
		triggers.brakeZones = new MultiScript.BrakeZones { GizmoColor = Color.red };
		var zones = Enumerable.Range(0, 4).Select(c =>
		{
			var zone = Add<TriggerDetect>(Corners[c], triggers.gameObject, CornerOffsets[c]);
			// The scale lands on the zone's own transform, which the added Collider shares.
			zone.gameObject.AddComponent<Collider>().transform.localScale = new Vector3(2, 2, 2);
			return zone;
		}).ToArray();

		var park = Add<ParkArea>("ParkArea", null, ParkSpot);
		park.gameObject.AddComponent<LanguageSystem>();
		// Earning grows by 100 per level, so level 3 pays 300.
		park.Earning = 100 * level;
		park.Arrow = Add<Transform>("Arrow", null, ParkSpot);
		park.Triggers = zones;
		park.cam = game.Camera;
		park.Target = Add<Transform>("Target", null, ParkSpot);
		park.TimeT = Label("TimeT");
		park.EarningsT = Label("EarningsT");
		park.FinishPanel = Hidden("FinishPanel");
		// PlayersPanel is the same object as the GameManager's PlayerUI, not a copy.
		park.PlayersPanel = game.PlayerUI;
		park.FinishStatus = Label("FinishStatus");
		Add<TargetSystem>("Pointer", null, new Vector3(0, 3, 0)).parkArea = park;

		// The waypoints are children of the path at (100, 0, 0), so they form a 40-unit square at
		// world (100, 0, 0), (100, 0, 40), (140, 0, 40) and (140, 0, 0), named Way-0 to Way-3.
		var path = Add<CarPath>("Path", null, new Vector3(100, 0, 0));
		path.Waypoints = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 40), new Vector3(40, 0, 40), new Vector3(40, 0, 0) }
			.Select((p, n) => Add<Transform>("Way-" + n, path.gameObject, p)).ToList();
		// The brake zone sits halfway along the first leg, between Way-0 and Way-1.
		var brakezone = Add<Collider>("Brakezone", null, new Vector3(100, 0, 20));
		brakezone.tag = "Brakezone";
		brakezone.transform.localScale = new Vector3(6, 1, 6);
		Add<Collider>("Obstacle", null, new Vector3(60, 0, -30)).transform.localScale = new Vector3(2, 3, 2);

		// Wheel offsets are local and scaled by the car's size. frontLeft becomes (-1, -0.75, 1.4)
		// from the car, which is world (99, -0.75, -8.6).
		var car = Add<VehicleAI>("TrafficCar", null, new Vector3(100, 0, -10));
		car.transform.localScale = new Vector3(2, 2.5f, 4);
		car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<Collider>();
		Vector3 frontLeft = new Vector3(-0.5f, -0.3f, 0.35f), frontRight = new Vector3(0.5f, -0.3f, 0.35f);
		Vector3 rearLeft = new Vector3(-0.5f, -0.3f, -0.35f), rearRight = new Vector3(0.5f, -0.3f, -0.35f);
		// Each wheel collider and its wheel transform are separate child objects at the same
		// offset.
		car.FL_WheelCollider = Add<WheelCollider>("FL_WheelCollider", car.gameObject, frontLeft);
		car.FR_WheelCollider = Add<WheelCollider>("FR_WheelCollider", car.gameObject, frontRight);
		car.RL_WheelCollider = Add<WheelCollider>("RL_WheelCollider", car.gameObject, rearLeft);
		car.RR_WheelCollider = Add<WheelCollider>("RR_WheelCollider", car.gameObject, rearRight);
		car.FL_Transform = Add<Transform>("FL_Wheel", car.gameObject, frontLeft);
		car.FR_Transform = Add<Transform>("FR_Wheel", car.gameObject, frontRight);
		car.RL_Transform = Add<Transform>("RL_Wheel", car.gameObject, rearLeft);
		car.RR_Transform = Add<Transform>("RR_Wheel", car.gameObject, rearRight);
		// Uses empty arrays rather than null, so the car has no extra wheels.
		car.Extra_WheelColliders = new WheelCollider[0];
		car.Extra_WheelTransforms = new Transform[0];
		// COM sits at the car's own origin, because localPosition defaults to zero.
		car.COM = Add<Transform>("COM", car.gameObject);
		car.path = path;
		car.MaxSpeed = 30;
		// The car starts 10 units short of Way-0 along z, and that waypoint is its first target.
		car.TargetPath = path.Waypoints[0];
	}
}
