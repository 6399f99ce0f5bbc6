using System;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The start: does the host's part for the traffic race on the engine stand-in. It sets the menu's
/// choices, builds the objects a scene would hold, loads the selected car as the game's loader
/// would, runs frames and delivers a near miss, a timer pickup and a crash.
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
