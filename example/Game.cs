// The host: it plays the Unity engine's part for the game's scripts. It lays out the four scenes as the
// scripts' public fields need (art is left out), loads MainMenu and hands the player's typed commands to
// the scripts, one a line: click, key, wait, enter, exit, crash, show and quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Sdkbox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
	/// <summary>
	/// One frame is 0.02 s of game time, so "wait 1.1" runs 55 frames and "wait 61" runs 3050.
	/// </summary>
	const float frameStep = 0.02f;

	public static void Main()
	{
		Start();
		string line;
		// Ends on quit or when input runs out, as ReadLine then gives null.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Do(line);
		}
	}

	public static void Start()
	{
		Engine.AddScene("MainMenu", MainMenuScene);
		Engine.AddScene("VehicleSelection", VehicleSelectionScene);
		Engine.AddScene("LevelSelection", LevelSelectionScene);
		Engine.AddScene("GamePlay", GamePlayScene);
		Engine.Boot();
		Application.LoadLevel("MainMenu");
		Step();
	}

	// A click, key, trigger or crash is followed by two frames: a scene that it loads is then built and started.
	public static void Do(string line)
	{
		// At most three words, so a click argument may hold spaces: "click DialogScript.showDialog
		// Well parked" passes "Well parked" whole.
		string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.Length > 0 ? words[0] : "")
			{
				case "click":
					Click(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "key":
					Engine.keyUp = words[1];
					break;
				case "wait":
					// Seconds are rounded to whole frames, so "wait 0.1" is 5 frames; it stops
					// early once the game has quit.
					for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frameStep); frames > 0 && !Engine.quit; frames--)
					{
						Engine.Frame(frameStep);
					}
					// Returns rather than breaks, so a wait adds no two extra frames of its own.
					return;
				case "enter":
				case "exit":
					// Without a count, all four wheels of the car are sent.
					Wheels(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", words[1], words.Length > 2 ? int.Parse(words[2]) : 4);
					break;
				case "crash":
					Crash();
					break;
				case "show":
					Show();
					return;
				case "quit":
					Application.Quit();
					return;
				case "":
					return;
				default:
					Console.WriteLine("Unknown command: " + line + " (click Component.method [arg], key escape, wait S, enter TAG [N], exit TAG [N], crash, show, quit)");
					return;
			}
			// Reached only by click, key, enter, exit and crash; the other commands return before
			// it.
			Step();
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
		{
			Console.WriteLine("Can't read: " + line);
		}
		catch (TargetInvocationException e)
		{
			// A script's own exception comes wrapped by Invoke; it is logged, no frames are run
			// and the command loop goes on.
			Debug.LogError(e.InnerException);
		}
	}

	static void Step()
	{
		Engine.Frame(frameStep);
		Engine.Frame(frameStep);
	}

	// A button: calls that public method of the scene's component, with an int, bool or string argument.
	static void Click(string target, string argument)
	{
		string[] names = target.Split('.');
		// Matched by the type's short name on any object, inactive ones too; the first such
		// component wins.
		Component component = Engine.objects.SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == names[0]);
		// Matched by name and parameter count only, so among overloads with the same count the
		// first listed is taken.
		MethodInfo method = component?.GetType().GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
		if (method == null)
		{
			Console.WriteLine("No " + target + (argument == null ? "()" : "(argument)") + " in scene " + SceneManager.GetActiveScene().name);
			return;
		}
		// The text is converted with the invariant culture, so "true" gives a bool and "3" an int;
		// text that does not convert throws FormatException.
		object[] arguments = argument == null ? null : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
		method.Invoke(component, arguments);
	}

	static GameObject Car()
	{
		// FindObjectOfType sees only active objects, so this is null outside a running GamePlay
		// scene.
		return Object.FindObjectOfType<GamePlay>()?.player;
	}

	// N of the car's wheel colliders enter or leave the trigger of the active object tagged TAG.
	static void Wheels(string message, string tag, int count)
	{
		// Only an active object is found, so this is the parking point of the level being played.
		GameObject point = GameObject.FindGameObjectWithTag(tag);
		if (point == null || Car() == null)
		{
			Console.WriteLine("No car, or no active object tagged " + tag);
			return;
		}
		// Only the children carrying a Collider count, the four wheels in order; "enter one 2"
		// sends the first two.
		foreach (Collider wheel in Car().transform.Cast<Transform>().Select(t => t.gameObject.GetComponent<Collider>()).Where(c => c != null).Take(count))
		{
			point.SendMessage(message, wheel);
		}
	}

	static void Crash()
	{
		// The first level that is on; its obstacle is looked up by name among its direct children
		// only.
		GameObject level = Object.FindObjectOfType<LevelManager>()?.levels.FirstOrDefault(l => l.activeSelf);
		Transform obstacle = level?.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.name == "Obstacle");
		if (obstacle == null)
		{
			Console.WriteLine("No level is being played");
			return;
		}
		// The collision carries the car, which is tagged Player, so the obstacle fails the level.
		obstacle.gameObject.SendMessage("OnCollisionEnter", new Collision(Car()));
	}

	static void Show()
	{
		Console.WriteLine("Scene " + SceneManager.GetActiveScene().name);
		foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null))
		{
			Show(go, "  ");
		}
		if (Car() != null)
		{
			Console.WriteLine("Car " + Car().name + " at " + Car().transform.position);
		}
		Console.WriteLine("PlayerPrefs: " + (File.Exists(PlayerPrefs.path) ? string.Join(", ", File.ReadAllLines(PlayerPrefs.path)) : "none saved"));
	}

	// Each object on or off, with its tag, its text, its sprite, its colour and the behaviours that are off;
	// the objects inside one that is off are left out.
	static void Show(GameObject go, string indent)
	{
		// The default tag is left out to keep the listing short.
		string line = indent + go.name + (go.tag == "Untagged" ? "" : " [" + go.tag + "]") + (go.activeSelf ? ": on" : ": off");
		foreach (Component component in go.GetComponents<Component>())
		{
			if (component is Text text)
			{
				line += " \"" + text.text + "\"";
			}
			if (component is Image image && image.sprite != null)
			{
				line += ", sprite " + image.sprite.name;
			}
			if (component is SpriteRenderer sprite)
			{
				line += ", " + sprite.color;
			}
			if (component is Behaviour behaviour && !behaviour.enabled)
			{
				line += ", " + component.GetType().Name + " disabled";
			}
		}
		Console.WriteLine(line);
		foreach (Transform child in go.transform.Cast<Transform>().Where(t => go.activeSelf))
		{
			Show(child.gameObject, indent + "  ");
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		// The parent is set before SetActive so that activeInHierarchy takes the parent into
		// account.
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		// Done before any component is added, so an object made inactive gets components that are
		// not woken on adding.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	static GameObject[] Many(string name, int count, bool active)
	{
		// Numbered from 1: Many("Level", 25, …) gives "Level 1" to "Level 25", at indexes 0 to 24.
		return Enumerable.Range(1, count).Select(i => Make(name + " " + i, null, active)).ToArray();
	}

	static void MainMenuScene()
	{
		GameObject music = Make("Music", tag: "Music");
		music.AddComponent<BgSoundController>();
		music.AddComponent<AudioSource>();
		MainMenu menu = Add<MainMenu>("MainMenu");
		menu.btnSound = menu.gameObject.AddComponent<AudioSource>();
		// The music kept from an earlier visit, else this scene's own.
		menu.mainMenuSound = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();
		menu.musicOnImg = Make("MusicOn");
		menu.musicOffImg = Make("MusicOff");
		menu.exitPanel = Make("ExitPanel", active: false);
		menu.removeAdBtn = Make("RemoveAdsButton");
		PrivacyPolicy privacy = Add<PrivacyPolicy>("PrivacyPolicy");
		privacy.privacyPanel = Make("PrivacyPanel");
		privacy.privacyLink = "https://example.com/privacy-policy";
		Add<IAP>("IAP");
	}

	static void VehicleSelectionScene()
	{
		CharacterSelection selection = Add<CharacterSelection>("CharacterSelection");
		selection.btnSound = selection.gameObject.AddComponent<AudioSource>();
		selection.loading = Make("Loading", active: false);
		selection.characters = Many("Vehicle", 7, false);
		selection.carSpecs = Many("Specs", 7, false);
		selection.lockImg = Make("Lock");
		selection.dialog = Make("Dialog");
		selection.dialogTxt = selection.dialog.AddComponent<Text>();
		selection.selectBtn = Make("SelectButton");
		selection.unlockBtn = Make("UnlockButton");
		selection.confirmationPanel = Make("ConfirmationPanel", active: false);
		selection.completionPanel = Make("CompletionPanel", active: false);
		selection.completionPanel2 = Make("CompletionPanel2", active: false);
		selection.completionText = Add<Text>("CompletionText", selection.completionPanel2);
		selection.storePanel = Make("StorePanel", active: false);
		selection.cash = Add<Text>("Cash");
		selection.priceText = Add<Text>("Price");
		Add<IAP>("IAP");
	}

	static void LevelSelectionScene()
	{
		LevelSelection selection = Add<LevelSelection>("LevelSelection");
		selection.btnSound = selection.gameObject.AddComponent<AudioSource>();
		selection.locks = Many("Lock", 25, true);
		selection.firstLevels = Make("LevelPage 1");
		selection.secondLevels = Make("LevelPage 2", active: false);
		selection.thirdLevels = Make("LevelPage 3", active: false);
		selection.loading = Make("Loading", active: false);
		selection.levelLockedPanel = Make("LevelLockedPanel", active: false);
		selection.storePanel = Make("StorePanel", active: false);
		selection.selectBtn = Make("SelectButton");
		Add<IAP>("IAP");
	}

	// LevelManager comes first, so that it has chosen the car before GamePlay starts with it.
	static void GamePlayScene()
	{
		LevelManager manager = Add<LevelManager>("LevelManager");
		GamePlay play = Add<GamePlay>("GamePlay");
		manager.gpm = play;
		play.player = Car("Car", out play.brakeLights, out play.backCam);
		play.largePlayer = Car("LargeCar", out play.brakeLights2, out play.backCam2);
		play.MainCam = Make("MainCam");
		play.MainCam.AddComponent<RCC_Camera>().playerCar = play.player;
		play.MainCam.AddComponent<RCCCameraOrbit>();
		play.TopCam = Make("TopCam", active: false);
		GameObject canvas = play.mainCanvas = Make("Canvas");
		play.pauseBtn = Add<Button>("PauseButton", canvas);
		play.driveBtn = Make("DriveButton", canvas);
		play.driveBtnPressed = Make("DriveButtonPressed", canvas);
		play.reverseBtn = Make("ReverseButton", canvas);
		play.reverseBtnPressed = Make("ReverseButtonPressed", canvas);
		play.parkBtn = Make("ParkButton", canvas);
		play.parkBtnPressed = Make("ParkButtonPressed", canvas);
		play.raceBtn = Add<Image>("RaceButton", canvas).gameObject;
		play.brakeBtn = Add<Image>("BrakeButton", canvas).gameObject;
		play.changeControlsBtn = Add<Image>("ChangeControlsButton", canvas).gameObject;
		play.steeringBtn = new Sprite { name = "Steering" };
		play.ButtonBtn = new Sprite { name = "Buttons" };
		play.tutorialPanel = Make("TutorialPanel");
		play.pausePanel = Make("PausePanel", active: false);
		play.levelFailPanel = Make("LevelFailPanel", active: false);
		play.rewardText = Add<Text>("RewardText", play.levelFailPanel);
		play.confirmPanel = Make("ConfirmPanel", active: false);
		play.levelCompletePanel = Make("LevelCompletePanel", active: false);
		play.nextBtn = Make("NextButton", play.levelCompletePanel);
		play.unlockPanel = Make("UnlockPanel", active: false);
		play.rateUsPanel = Make("RateUsPanel", active: false);
		play.loadingPanel = Make("LoadingPanel", active: false);
		play.ds = Add<DialogScript>("Dialog", active: false);
		play.ds.gpm = play;
		GameObject box = Make("DialogBox", play.ds.gameObject);
		box.AddComponent<Animator>();
		play.ds.dialogText = box.AddComponent<Text>();
		// The levels start off and the starting points on.
		manager.levels = Many("Level", 25, false);
		manager.startingPoints = Many("StartingPoint", 25, true);
		for (int level = 1; level <= 25; level++)
		{
			// Level n starts at x = 20n, so level 25 is at (500, 0, 0).
			manager.startingPoints[level - 1].transform.position = new Vector3(level * 20f, 0f, 0f);
			GameObject parent = manager.levels[level - 1];
			ParkingPoint(parent, "one");
			// Levels 12, 14, 15, 16, 18, 19 and 21 to 25 have a second point tagged "two"; the
			// rest have only "one".
			if (level == 12 || level == 14 || level == 15 || level == 16 || level == 18 || level == 19 || level >= 21)
			{
				ParkingPoint(parent, "two");
			}
			// Crash finds this object by the name "Obstacle".
			Make("Obstacle", parent).AddComponent<ObstacleCollider>();
		}
		Add<RewardedVideo>("RewardedVideo");
	}

	// A car tagged Player with four wheel colliders, its brake lights (off) and its rear camera.
	static GameObject Car(string name, out GameObject brakeLights, out GameObject backCam)
	{
		// Tagged Player, and so are its wheels, so a wheel entering a trigger or a collision with
		// the car carries the Player tag.
		GameObject car = Make(name, null, false, "Player");
		car.AddComponent<RCCCarControllerV2>();
		// The four wheels are the first children, ahead of BrakeLights and BackCam.
		for (int wheel = 1; wheel <= 4; wheel++)
		{
			Make("Wheel " + wheel, car, tag: "Player").AddComponent<Collider>();
		}
		brakeLights = Make("BrakeLights", car);
		// A disabled renderer is how the brake lights read as off.
		brakeLights.AddComponent<MeshRenderer>().enabled = false;
		backCam = Make("BackCam", car, false);
		return car;
	}

	static void ParkingPoint(GameObject level, string tag)
	{
		// The tag is what "enter one" or "enter two" looks up.
		GameObject point = Make("ParkingPoint " + tag, level, tag: tag);
		ParkingColliders parking = point.AddComponent<ParkingColliders>();
		parking.parkingSprite = point;
		parking.parking = point.AddComponent<SpriteRenderer>();
	}
}
