// The host example: plays the Unity engine's part. It builds what each scene holds, starts the boot
// scene and runs frames from typed clicks, keys and waits, printing the scene after each.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects on the stub engine and moves time only in whole frames of Step
/// seconds, driven by text commands.
/// </summary>
public class Program {
	/// <summary>
	/// Seconds per frame. Wait turns a duration into frames of this length, and click runs one such
	/// frame after its call.
	/// </summary>
	const float Step = 0.02f;

	public static void Main(){
		Boot("PlayerPrefs.txt");
		Print();
		// Stops at end of input or once a script has set Application.quit. The scene is printed
		// after every line, including unknown commands, which do nothing.
		for(string line; !Application.quit && (line = Console.ReadLine()) != null; Print()) Command(line);
	}

	public static void Boot(string prefs){
		PlayerPrefs.path = prefs;
		Application.quit = false;
		// Clearing the scene also drops objects kept from an earlier boot, so calling Boot again,
		// as the tests do, starts with nothing left over.
		GameObject.scene.Clear();
		Application.scenes.Clear();
		// List order is build order: LoadLevel(0) picks PreMenu, and LoadLevel by name looks its
		// index up here.
		Application.scenes.Add(("PreMenu", PreMenu));
		Application.scenes.Add(("Menu", () => Add<Menu>("Menu")));
		Application.scenes.Add(("Wybor_Trybu_Gry", ModeChoice));
		Application.scenes.Add(("Wybor_Pojazdu", CarChoice));
		Application.scenes.Add(("Scena_Gra", Run));
		Application.scenes.Add(("Scena_Gra2", CheckPointRun));
		// LoadLevel only queues. The first frame builds PreMenu and awakes it at its end; the
		// second runs its scripts' Start and Update, and any scene they queue is built at that
		// frame's end.
		Application.LoadLevel(0);
		Application.Frame(Step);
		Application.Frame(Step);
	}

	// click NAME (a method of a scene's script), hold KEY SECONDS, wait SECONDS
	public static void Command(string line){
		string[] words = line.Split(' ');
		if(words[0] == "click"){
			// ToArray copies the object list so the call and its frame may add or remove objects.
			// The first object in scene order with a matching method wins.
			foreach(GameObject o in GameObject.scene.ToArray()) foreach(Component c in o.components){
				// Only public instance methods declared on the script's own class count, so
				// inherited engine methods are never clicked. The method is invoked with no
				// arguments.
				MethodInfo method = c is MonoBehaviour ? c.GetType().GetMethod(words[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
				if(method == null) continue;
				method.Invoke(c, null);
				// This frame lets a load the call queued happen before the next command.
				Application.Frame(Step);
				return;
			}
			Console.WriteLine("nothing here has " + words[1]);
		}
		else if(words[0] == "hold"){
			// The key counts as held for exactly the frames Wait runs, so hold d 0.9 is 45 frames.
			Input.held.Add(words[1]);
			Wait(words[2]);
			Input.held.Remove(words[1]);
		}
		else if(words[0] == "wait") Wait(words[1]);
	}

	static void Wait(string seconds){
		// Rounds to whole frames: 0.1 gives 5 frames and 0.005 gives none. Invariant culture
		// parses 0.1 the same in every locale, and quitting ends the wait early.
		for(int n = (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / Step); n > 0 && !Application.quit; n--) Application.Frame(Step);
	}

	static void Print(){
		Console.WriteLine("== " + Application.loadedLevelName);
		foreach(GameObject o in GameObject.scene){
			// An enabled Text prints its text. Failing that, an enabled Image prints as shown, or
			// a Button when there is no Image. Only objects with none of these print their tag,
			// place, facing and sound.
			if(!o.activeSelf) continue;
			Text text = o.GetComponent(typeof(Text)) as Text;
			Behaviour shown = (o.GetComponent(typeof(Image)) ?? o.GetComponent(typeof(Button))) as Behaviour;
			AudioSource audio = o.GetComponent(typeof(AudioSource)) as AudioSource;
			if(text != null && text.enabled) Console.WriteLine("  " + o.name + ": " + text.text);
			else if(shown != null && shown.enabled) Console.WriteLine("  " + o.name + " (shown)");
			else if(text == null && shown == null) Console.WriteLine("  " + o.name + " [" + o.tag + "] at " + o.transform.position + " facing " + o.transform.rotation * Vector3.forward + (audio == null ? "" : ", volume " + audio.volume + (audio.isPlaying ? ", playing" : "")));
		}
	}

	static T Add<T>(string name, string tag = "Untagged") where T : Component, new(){
		return new GameObject(name){ tag = tag }.AddComponent<T>();
	}

	static Transform Point(string name, float x, float y, float z){
		Transform t = new GameObject(name).transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	static GameObject Prefab(string name, string tag){
		// A prefab stays outside the scene, so only its Instantiate copies take part in frames.
		// With radius 1, two such objects touch when their centres are under 2 apart.
		GameObject o = new GameObject(name, true){ tag = tag };
		o.AddComponent<SphereCollider>().radius = 1;
		return o;
	}

	static GameObject CarPrefab(string name){
		GameObject car = Prefab(name, "Player");
		// The explosion is a prefab child of the car, so Instantiate copies it along and the
		// copy's bum field points at the copied explosion.
		GameObject bum = new GameObject("Explosion", true);
		bum.transform.parent = car.transform;
		car.AddComponent<Car>().bum = bum;
		return car;
	}

	static void PreMenu(){
		GameMan gm = Add<GameMan>("GameMan", "GM");
		gm.player1 = CarPrefab("Car1");
		gm.player2 = CarPrefab("Car2");
		AudioSource music = Add<AudioSource>("Music", "Music");
		// The menu music starts playing here, while the run's music source starts silent.
		music.Play();
		music.gameObject.AddComponent<Music>();
		Add<AudioSource>("Music_Scena_Gra", "Music_Scena_Gra").gameObject.AddComponent<Music_Scena_Gra>();
		Add<PreMenu_Next>("PreMenu_Next");
	}

	static void ModeChoice(){
		WyborTrybuGryNewBehaviourScript choice = Add<WyborTrybuGryNewBehaviourScript>("ModeChoice");
		choice.Info = Add<Text>("Info");
		choice.Play = Add<Button>("Play");
	}

	static void CarChoice(){
		PresentationObj showroom = Add<PresentationObj>("Showroom");
		showroom.infoNr = Add<Text>("InfoNr");
		showroom.cashT = Add<Text>("CashT");
		showroom.Locked = Add<Image>("Locked");
		showroom.info = new GameObject("InfoPanel");
		// Cancel and buy are two Buttons on one InfoPanel object, so showing or hiding that object
		// affects both.
		showroom.canel = showroom.info.AddComponent<Button>();
		showroom.buy = showroom.info.AddComponent<Button>();
		Add<RotationCars>("DisplayCar1").transform.position = new Vector3(0, 0, 5);
		Add<RotationCars>("DisplayCar2").transform.position = new Vector3(15, 0, 5);
		Add<Wybor_Pojazdu_Back>("Wybor_Pojazdu_Back");
	}

	static void Run(){
		UI_Script ui = Add<UI_Script>("UI");
		ui.TimerText = Add<Text>("TimerText");
		ui.BestTimeText = Add<Text>("BestTimeText");
		ui.CashText = Add<Text>("CashText");
		ui.CheckPointT = Add<Text>("CheckPointT");
		ui.spawnPoint = Point("SpawnPoint", 0, 0, 0);
		Add<CameraFollow>("Camera").transform.position = new Vector3(0, 10, -10);
		EnemyManager enemies = Add<EnemyManager>("EnemyManager");
		enemies.enemy = Prefab("Police", "Dangerous");
		enemies.enemy.AddComponent<EnemyFollow>();
		enemies.enemy.AddComponent<NavMeshAgent>().speed = 17;
		// Three spawn points 20 apart, 40 units behind the start at the origin.
		enemies.spawnPoints = new Transform[]{ Point("PoliceSpawn", -20, 0, -40), Point("PoliceSpawn", 0, 0, -40), Point("PoliceSpawn", 20, 0, -40) };
	}

	static void CheckPointRun(){
		Run();
		// Fifteen checkpoints at z 20, 40, … 300, since (300 − 20) / 20 + 1 = 15.
		for(int z = 20; z <= 300; z += 20){
			RotationCheckPoint checkPoint = Add<RotationCheckPoint>("CheckPoint", "CheckPoint");
			checkPoint.transform.position = new Vector3(0, 0, z);
			checkPoint.gameObject.AddComponent<SphereCollider>().radius = 1;
		}
	}
}
