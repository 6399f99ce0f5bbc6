using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The start: does the host's part for both races on the engine stand-in. For the traffic race it
/// sets the menu's choices, builds the objects a scene would hold, loads the selected car as the
/// game's loader would, runs frames and delivers a near miss, a timer pickup and a crash. For the
/// shooting race it builds each level that the scripts load, runs it and delivers two hits.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.Reset();
		MainMenu2.SelectedMode = "OnWay";
		MainMenu2.SelectedStage = "MainRoad_NightCity";
		MainMenu2.SelectedCar = "Player_1";
		GameManager.IsHowTo = true;
		GameManager.CameraAngle = 1;
		Application.loadedLevel = 1;

		// The player car asset, as the project's prefab holds it.
		var asset = new GameObject("Player_1") { tag = "Player" };
		asset.AddComponent<Rigidbody>();
		asset.AddComponent<AudioSource>().clip = new AudioClip { name = "engine_loop" };
		asset.AddComponent<Animation>();
		asset.AddComponent<PlayerCar>().Turbo_Fornt = Child(asset, "Turbo_Fornt");
		Child(asset, "PlayerCar").AddComponent<Renderer>();
		Engine.AddAsset("Players/Player_1", asset);

		// The scene's objects that the scripts look up.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		camera.AddComponent<MainMenu2>();
		new GameObject("ExtraSound").AddComponent<AudioSource>();
		new GameObject("Traffic").AddComponent<SpawnPool>();
		GameObject slow = Traffic("Traffic_1", new Vector3(-5.5f, 0, 40));
		GameObject ahead = Traffic("Traffic_2", new Vector3(2, 0, 120));

		var car = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Players/" + MainMenu2.SelectedCar, typeof(GameObject)), Vector3.zero, Quaternion.identity);
		car.rigidbody.velocity = new Vector3(0, 0, 20);

		Step("3 s of driving", car, slow, ahead, () => Engine.Run(3));
		Step("a near miss passed", car, slow, ahead, () =>
		{
			car.SendMessage("OnTriggerExit", new GameObject("NearBy") { tag = "NearBy" }.AddComponent<Collider>());
			Engine.Frame();
		});
		Step("a timer pickup, then 1 s on", car, slow, ahead, () =>
		{
			car.SendMessage("OnTriggerEnter", new GameObject("BonusTimer") { tag = "BonusTimer" }.AddComponent<Collider>());
			Engine.Run(1);
		});
		Step("a traffic car hits from ahead, then 2 s on", car, slow, ahead, () =>
		{
			ahead.transform.position = car.transform.position + new Vector3(0, 0, 2);
			car.SendMessage("OnCollisionEnter", new Collision(ahead, ahead.transform.position));
			Engine.Run(2);
		});
		ShootingRace();
	}

	// Records the traffic cars that the spawner places, as a host reads the scene.
	class Spawned : MonoBehaviour
	{
		public static readonly List<GameObject> All = new List<GameObject>();
		void Awake() { All.Add(gameObject); }
	}

	static void ShootingRace()
	{
		// The engine opens the shooting race's first scene, the menu, on an empty scene.
		Engine.Reset();
		Application.loadedLevel = 1;
		Console.WriteLine("== the shooting race: the menu, 1 s");
		Objects<GUITexture>(true, "btn_Play btn_Shop btn_Exit Gui_Toast Gui_Toast_L Main_bg logo");
		GameObject.Find("logo").AddComponent<SoundSystem>().DestroyPlayerCar = new AudioClip { name = "DestroyPlayerCar" };
		GameObject play = GameObject.Find("btn_Play");
		play.AddComponent<MenuScript>();
		Engine.Run(1);
		Console.WriteLine("logo alpha {0:F2}, background alpha {1:F2}", GameObject.Find("logo").guiTexture.color.a, GameObject.Find("Main_bg").guiTexture.color.a);
		Console.WriteLine("== Play clicked");
		play.SendMessage("OnMouseDown");
		RunToNextLevel();

		Console.WriteLine("== level {0}, the how-to: 7 s", Application.loadedLevel);
		Objects<GUITexture>(true, "Gui_TapBrake Gui_TapFire Gui_TapCar Gui_Left Gui_Right Gui_Toast");
		Objects<GUIText>(true, "txt_TapBrake txt_TapFire txt_TapCar");
		new GameObject("HowTo").AddComponent<HowTo>();
		Engine.Run(7);
		Console.WriteLine("hints in place: {0} {1} {2}", Place("Gui_TapBrake"), Place("txt_TapCar"), Place("Gui_Right"));
		RunToNextLevel();
		Console.WriteLine("level {0}, Car.Health_Count {1}", Application.loadedLevel, Car.Health_Count);

		Console.WriteLine("== level 3, the race: 10 s");
		Objects<GUITexture>(false, "btn_Fire btn_Brake Gui_Score Gui_Km Gui_Speed btn_Puase Gui_Bullets Gui_Health");
		Objects<GUIText>(false, "Text_Score Text_Km Text_Speed Text_Bullets Text_Health Text_Count");
		GameObject.Find("btn_Puase").AddComponent<GameOverScript>();
		var traffic = new GameObject("Traffic");
		HealthScript bars = traffic.AddComponent<HealthScript>();
		var spawner = traffic.AddComponent<CreatePrefeb>();
		bars.enabled = spawner.enabled = false;
		spawner.textures = new[] { new Texture { name = "Road_1" }, new Texture { name = "Road_2" }, new Texture { name = "Road_3" } };
		spawner.RoadMaterial = new Material();
		var car = new GameObject("Car");
		car.AddComponent<SoundSystem>().DestroyCar = new AudioClip { name = "DestroyCar" };
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 20);

		// The traffic car asset, as the project's prefab holds it.
		var taxi = new GameObject("Taxi") { tag = "Traffic" };
		taxi.AddComponent<Spawned>();
		var ai = taxi.AddComponent<AICarScript>();
		ai.rearWheel1 = Child(taxi, "rearWheel1").transform;
		ai.rearWheel2 = Child(taxi, "rearWheel2").transform;
		ai.frontWheel1 = Child(taxi, "frontWheel1").transform;
		ai.frontWheel2 = Child(taxi, "frontWheel2").transform;
		ai.CarBody = Child(taxi, "CarBody").transform;
		ai.CarBody.gameObject.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		Engine.AddAsset("TrafficNew/Taxi", taxi);

		Engine.Run(10);
		Console.WriteLine("HUD shown {0}, road {1}", GameObject.Find("btn_Fire").guiTexture.enabled, spawner.RoadMaterial.mainTexture.name);
		Race(car, bars);
		Console.WriteLine("== a FireScript projectile hits the nearest spawned car");
		GameObject target = Spawned.All.Where(s => s != null).OrderBy(s => s.transform.position.z).First();
		Hit(new GameObject("Missile").AddComponent<FireScript>(), target);
		Race(car, bars);
		Console.WriteLine("== a FireScript2 projectile hits a van");
		Hit(new GameObject("Bullet").AddComponent<FireScript2>(), new GameObject("Van") { tag = "Van" });
		Race(car, bars);
	}

	// Scene objects by name, each with the component that the scripts read from it.
	static void Objects<T>(bool enabled, string names) where T : Behaviour
	{
		foreach (string name in names.Split(' ')) new GameObject(name).AddComponent<T>().enabled = enabled;
	}

	// Runs frames until the scripts load another level; the load clears the scene.
	static void RunToNextLevel()
	{
		int level = Application.loadedLevel;
		for (int frame = 0; frame < 60 * 30 && Application.loadedLevel == level; frame++) Engine.Frame();
	}

	// The projectile starts, then the physics engine delivers its hit.
	static void Hit(MonoBehaviour projectile, GameObject target)
	{
		Engine.Frame();
		projectile.gameObject.SendMessage("OnCollisionEnter", new Collision(target, target.transform.position));
		Engine.Frame();
	}

	static string Place(string name)
	{
		Vector3 position = GameObject.Find(name).transform.position;
		return string.Format("{0} at {1:F2}/{2:F2}", name, position.x, position.y);
	}

	static void Race(GameObject car, HealthScript bars)
	{
		Console.WriteLine("Car z {0:F1}, spawned cars x/z {1}", car.transform.position.z,
			string.Join(" ", Spawned.All.Where(s => s != null).Select(s => s.transform.position.x + "/" + s.transform.position.z.ToString("F1"))));
		Console.WriteLine("Car.Score_Count {0}, health bar {1:F2}, ammo bar {2:F2}", Car.Score_Count, bars.Health, bars.Bullets);
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Traffic(string name, Vector3 position)
	{
		var traffic = new GameObject(name) { tag = "Traffic" };
		traffic.transform.position = position;
		var move = traffic.AddComponent<MoveTraffic2>();
		move.Child = Child(traffic, "Child");
		move.BrakeLight = Child(traffic, "BrakeLight");
		move.HeadLight = Child(traffic, "HeadLight");
		return traffic;
	}

	static void Step(string title, GameObject car, GameObject slow, GameObject ahead, Action run)
	{
		// The engine's log lines (sounds, effects, pool) print as they happen, under the step's title.
		Console.WriteLine("== " + title);
		run();
		Console.WriteLine("car z {0:F1}, traffic z {1:F1} and {2:F1} (in play: {3}, {4}), camera {5}", car.transform.position.z,
			slow.transform.position.z, ahead.transform.position.z, slow.activeSelf, ahead.activeSelf, Camera.main.transform.position);
		Console.WriteLine("NearBy {0}, TimerCount {1}, BeforeGameOver {2}, GameOver {3}",
			PlayerCar.NearBy, GameManager.TimerCount, PlayerCar.BeforeGameOver, PlayerCar.GameOver);
	}
}
