using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The shooting race: jobs 10 to 24.</summary>
public class ShootingRaceTests : SceneTest
{
	// Records where the spawner's clones appear.
	class Spawned : MonoBehaviour
	{
		/// <summary>
		/// This list is static and outlives each test, so Job14_Spawner clears it before use. Its
		/// filter keeps only names that end in "(Clone)".
		/// </summary>
		public static readonly List<GameObject> All = new List<GameObject>();
		void Awake() { All.Add(gameObject); }
	}

	/// <summary>
	/// Gives the object both a GUITexture and a GUIText, so a script can use either one. Tests that
	/// read alpha look at guiTexture, which iTween's fade also prefers when both exist.
	/// </summary>
	static GameObject Gui(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<GUITexture>();
		go.AddComponent<GUIText>();
		return go;
	}

	/// <summary>
	/// The level is set to 1 before the objects exist, and one frame then runs before the test
	/// acts. The tests after this setup expect the menu's start-up effects, such as the intro
	/// explosions.
	/// </summary>
	static void Menu()
	{
		Application.loadedLevel = 1;
		foreach (string name in new[] { "Gui_Toast", "Gui_Toast_L", "Main_bg", "logo" }) Gui(name);
		// The log line includes the clip name, so naming this clip "Boom" lets Job10 count
		// "PlayClipAtPoint Boom 0.2".
		GameObject.Find("logo").AddComponent<SoundSystem>().DestroyPlayerCar = Clip("Boom");
		// Five MenuScript buttons. Within the first half second Job10 expects five Destruction01
		// clones and five Boom plays.
		foreach (string name in new[] { "btn_Play", "btn_Shop", "btn_Exit", "btn_facebook", "btn_twitter" }) Gui(name).AddComponent<MenuScript>();
		Engine.Frame();
	}

	// The spawner on the "Traffic" object, with four road textures to pick from.
	static CreatePrefeb Spawner(GameObject traffic)
	{
		CreatePrefeb spawner = traffic.AddComponent<CreatePrefeb>();
		// Job14_Spawner expects the road's mainTexture to come from the first three of these four.
		spawner.textures = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture() };
		spawner.RoadMaterial = new Material();
		return spawner;
	}

	// The race HUD, hidden, and the "Traffic" object with its disabled HUD scripts.
	static Light RaceHud()
	{
		foreach (string name in "btn_Fire btn_Brake Gui_Score Gui_Km Gui_Speed Gui_Bullets Gui_Health Text_Score Text_Km Text_Speed Text_Bullets Text_Health Text_Count".Split(' '))
			Gui(name).guiTexture.enabled = Gui(name).guiText.enabled = false;
		// The HUD scripts start disabled so that Job12 can check that the first frame turns them
		// on.
		GameObject traffic = Obj("Traffic");
		traffic.AddComponent<HealthScript>().enabled = false;
		Spawner(traffic).enabled = false;
		// A bare Car object. Job14_Spawner_NoCarLoadsLevel3 shows that the spawner loads level 3
		// when no Car exists.
		Obj("Car");
		return Obj("Light", "Light").AddComponent<Light>();
	}

	/// <summary>
	/// The button's own GUITexture serves as PlayPause. Panal_Pause stays null when no panel is
	/// given, as in the missing-HUD test.
	/// </summary>
	static GameOverScript Button(string name, GameObject panel = null)
	{
		GameOverScript button = Gui(name).AddComponent<GameOverScript>();
		button.Panal_Pause = panel;
		button.PlayPause = button.guiTexture;
		return button;
	}

	[Fact]
	public void Job10_MainMenu_IntroAndExit()
	{
		Menu();
		// Half a second of intro: five explosions and five sounds.
		Engine.Run(0.5f);
		Assert.Equal(5, Logged("Instantiate Destruction01(Clone)"));
		Assert.Equal(5, Logged("PlayClipAtPoint Boom 0.2"));
		// After 3.5 s in all, the logo has faded to alpha 0.6 and the background to 0.75, each
		// within 1e-3.
		Engine.Run(3);
		Near(0.6f, GameObject.Find("logo").guiTexture.color.a);
		Near(0.75f, GameObject.Find("Main_bg").guiTexture.color.a);

		GameObject exit = GameObject.Find("btn_Exit");
		// Pressing Exit dims it to alpha 0.2 at once. Quit is logged within 0.5 s, and releasing
		// the button loads level 8.
		exit.SendMessage("OnMouseDown");
		Near(0.2f, exit.guiTexture.color.a);
		Engine.Run(0.5f);
		Assert.Equal(1, Logged("Quit"));
		exit.SendMessage("OnMouseUp");
		Assert.Equal(8, Application.loadedLevel);
	}

	[Theory]
	[InlineData("btn_Play", 2)]
	[InlineData("btn_Shop", 6)]
	public void Job10_MainMenu_PlayAndShop(string name, int level)
	{
		Menu();
		GameObject button = GameObject.Find(name);
		button.SendMessage("OnMouseDown");
		Near(0.2f, button.guiTexture.color.a);
		// Release restores full alpha at once, and the level changes only after the following
		// second.
		button.SendMessage("OnMouseUp");
		Assert.Equal(1, button.guiTexture.color.a);
		Engine.Run(1);
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void Job10_MainMenu_OnlyTheFirstSocialClickPaysAndEscapeLeaves()
	{
		// Both social buttons log an OpenURL line, but the score goes from 2500 to 3500, so only
		// one click adds 1000. SNetwork ends at 1.
		PlayerPrefs.SetInt("TotalScore", 2500);
		Menu();
		GameObject.Find("btn_facebook").SendMessage("OnMouseDown");
		GameObject.Find("btn_twitter").SendMessage("OnMouseDown");
		Assert.Equal(3500, PlayerPrefs.GetInt("TotalScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("SNetwork"));
		Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("OpenURL ")));

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(8, Application.loadedLevel);
	}

	[Fact]
	public void Job11_HowTo()
	{
		foreach (string name in "Gui_TapBrake Gui_TapFire Gui_TapCar Gui_Left Gui_Right txt_TapBrake txt_TapFire txt_TapCar Gui_Toast".Split(' ')) Gui(name);
		Obj("HowTo").AddComponent<HowTo>();

		// At 7.9 s the hints stand at their final places and health is still 0. At 8.1 s health is
		// 100 and level 3 is loaded.
		Engine.Run(7.9f);
		Near(new Vector3(0.21f, 0.05f, 1), GameObject.Find("Gui_TapBrake").transform.position);
		Near(new Vector3(0.5f, 0.6f, 1), GameObject.Find("txt_TapCar").transform.position);
		Near(new Vector3(0.65f, 0.8f, 1), GameObject.Find("Gui_Right").transform.position);
		Assert.Equal(0, Car.Health_Count);

		Engine.Run(0.2f);
		Assert.Equal(100, Car.Health_Count);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void Job12_RaceHud_PauseAndCountdown()
	{
		Application.loadedLevel = 3;
		Car.Health_Count = 100;
		Light light = RaceHud();
		// The panel starts off-screen at x -0.1. Pausing slides it to 0.6 within 0.4 s.
		GameObject panel = At(Obj("Panal_Pause"), -0.1f, 0.5f, 0);
		GameOverScript pause = Button("btn_Puase", panel), resume = Button("btn_PlayPause", panel);
		Engine.Frame();
		GameObject traffic = GameObject.Find("Traffic");
		Assert.True(GameObject.Find("Gui_Score").guiTexture.enabled && GameObject.Find("Text_Km").guiText.enabled);
		Assert.True(traffic.GetComponent<HealthScript>().enabled && traffic.GetComponent<CreatePrefeb>().enabled);

		// The light dims to 0.05, IsPause is set and the HUD hides at once. timeScale and the
		// audio pause are checked only after 0.4 s.
		pause.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(0.05f, light.intensity);
		Assert.True(GameOverScript.IsPause);
		Assert.False(GameObject.Find("Gui_Score").guiTexture.enabled);
		Engine.Run(0.4f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(AudioListener.pause);
		Near(0.6f, panel.transform.position.x);

		resume.gameObject.SendMessage("OnMouseDown");
		// After 10/60 s the countdown shows "3" while timeScale is still 0. The countdown keeps
		// going at timeScale 0 and reaches timeScale 1 after 100/60 s in all.
		Engine.Run(10 / 60f);
		Assert.Equal("3", resume.txt_count.text);
		Assert.Equal(0, Time.timeScale);
		Engine.Run(90 / 60f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameOverScript.IsPause || AudioListener.pause);
		Assert.Equal(0.4f, light.intensity);
		Assert.True(GameObject.Find("Gui_Score").guiTexture.enabled);
		// After resuming, the panel slides back to -0.1 within half a second.
		Engine.Run(0.5f);
		Near(-0.1f, panel.transform.position.x);
	}

	[Fact]
	public void Job12_RaceHud_MissingHudObjectLoadsLevel3()
	{
		Application.loadedLevel = 3;
		// Only a pause button exists, with no HUD objects. The first frame logs "LoadLevel 3"
		// exactly once.
		Button("btn_Puase");
		Engine.Frame();
		Assert.Equal(1, Logged("LoadLevel 3"));
	}

	[Fact]
	public void Job12_GameOverScreen()
	{
		Application.loadedLevel = 4;
		foreach (string name in "txt_Score txt_km txt_TopSpeed txt_Bulets txt_Hit txt_TotalScore".Split(' ')) Gui(name).guiText.enabled = false;
		GameOverScript play = Button("btn_Play"), home = Button("btn_Home");
		// Texts and buttons start hidden. The first frame of level 4 must show them.
		play.guiTexture.enabled = home.guiTexture.enabled = false;
		Engine.Frame();
		Assert.True(GameObject.Find("txt_TotalScore").guiText.enabled && play.guiTexture.enabled && home.guiTexture.enabled);

		// Play hides the summary texts and itself at once. After one second it has loaded level 5
		// additively, set health to 100 and raised the camera fade above alpha 0.4.
		play.gameObject.SendMessage("OnMouseDown");
		Assert.False(GameObject.Find("txt_Hit").guiText.enabled || play.guiTexture.enabled);
		Engine.Run(1);
		Assert.Equal(1, Logged("LoadLevelAdditive 5"));
		Assert.Equal(100, Car.Health_Count);
		Assert.True(GameObject.Find("iTween Camera Fade").guiTexture.color.a > 0.4f);

		home.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(1, Application.loadedLevel);
		// The level is set back to 4 so that the Escape check is not passed by Home's earlier load
		// of level 1.
		Application.loadedLevel = 4;
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Job13_PausePanel()
	{
		Light light = Obj("Light", "Light").AddComponent<Light>();
		// This is the state a pause leaves behind: light at 0.05, the panel shown at x 0.6, and
		// the car's audio playing.
		light.intensity = 0.05f;
		GameObject panel = At(Obj("Panal_Pause"), 0.6f, 0.5f, 0), car = Obj("Car");
		car.AddComponent<AudioSource>().Play();
		Func<string, PuaseScript> button = name =>
		{
			// Fill sets only fields that are still null, so the panel and car assigned next
			// replace the placeholder objects that Fill created for those two fields.
			PuaseScript script = Fill(Gui(name).AddComponent<PuaseScript>());
			script.Panal_Pause = panel;
			script.PlayerCar = car;
			return script;
		};
		PuaseScript sound = button("btn_SoundPause"), music = button("btn_MusicPause"), restart = button("btn_RestartPause");
		Time.timeScale = 0;
		AudioListener.pause = GameOverScript.IsPause = true;

		// Each click flips the sound state. The first click unpauses audio and shows Sound_On, the
		// second pauses it and shows Sound_Of.
		sound.gameObject.SendMessage("OnMouseDown");
		Assert.False(AudioListener.pause || PuaseScript.SoundPause);
		Assert.Same(sound.Sound_On, sound.guiTexture.texture);
		sound.gameObject.SendMessage("OnMouseDown");
		Assert.True(AudioListener.pause && PuaseScript.SoundPause);
		Assert.Same(sound.Sound_Of, sound.guiTexture.texture);

		// Music toggles the car's AudioSource: the first click stops it, the second plays it
		// again.
		music.gameObject.SendMessage("OnMouseDown");
		Assert.False(car.audio.isPlaying);
		Assert.Same(music.Music_Of, music.guiTexture.texture);
		music.gameObject.SendMessage("OnMouseDown");
		Assert.True(car.audio.isPlaying);
		Assert.Same(music.Music_On, music.guiTexture.texture);

		// After the sound toggle's second click, AudioListener.pause is still true. Restart
		// restores light, timeScale and IsPause but leaves that audio pause set.
		restart.gameObject.SendMessage("OnMouseDown");
		Assert.Equal(0.4f, light.intensity);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameOverScript.IsPause);
		Assert.True(AudioListener.pause);
		Assert.Equal(1, Logged("LoadLevelAdditive 5"));
		Engine.Run(0.4f);
		Near(-0.1f, panel.transform.position.x);

		// Home is built last, so the earlier clicks cannot have loaded level 1.
		button("btn_HomePause").gameObject.SendMessage("OnMouseDown");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Job14_Spawner()
	{
		Spawned.All.Clear();
		// The spawn positions below are offsets from this z of 10. Taxis come at 210 (+200),
		// police at 110 (+100), turbo at 510 (+500) and parked cars at 90 (+80).
		At(Obj("Car"), 0, 0, 10);
		foreach (string path in new[] { "TrafficNew/Taxi", "PrefebsPark/Parked", "PoliceCar", "Bonus/turbo" })
		{
			// Each asset is named after the last part of its path, so clones appear as
			// "Taxi(Clone)", "Parked(Clone)" and so on.
			GameObject asset = Obj(path.Split('/').Last());
			asset.AddComponent<Spawned>();
			Engine.AddAsset(path, asset);
		}
		CreatePrefeb spawner = Spawner(Obj("Traffic"));

		Engine.Run(20.1f);
		spawner.Create_Parked_Left();
		spawner.Create_Parked_Right();
		Engine.Frame();
		Assert.Contains(spawner.RoadMaterial.mainTexture, spawner.textures.Take(3));
		// Lists each clone of one asset as "x,z", sorted ordinally, so the assertions below can
		// compare whole spawn sets as single strings.
		Func<string, string> where = name => string.Join(" ", Spawned.All.Where(s => s.name == name + "(Clone)").Select(s => s.transform.position.x + "," + s.transform.position.z).OrderBy(s => s, StringComparer.Ordinal));
		// Lanes -4, 0 and 4 every 5, 3 and 7 s from 4, 3 and 7 s: 4, 6 and 2 cars by 20 s.
		Assert.Equal("-4,210 -4,210 -4,210 -4,210 0,210 0,210 0,210 0,210 0,210 0,210 4,210 4,210", where("Taxi"));
		// No space is allowed, so exactly one police car is expected, at a whole-number x from -6
		// to 6. The turbo pattern is the same, with x from -5 to 5.
		Assert.Matches("^-?[0-6],110$", where("PoliceCar"));
		Assert.Matches("^-?[0-5],510$", where("turbo"));
		// Each direct call adds one parked car, at x -9 and 9 respectively.
		Assert.Equal("-9,90 9,90", where("Parked"));
	}

	[Fact]
	public void Job14_Spawner_NoCarLoadsLevel3()
	{
		Spawner(Obj("Traffic"));
		// With no Car object, the spawner's first frame loads level 3.
		Engine.Frame();
		Assert.Equal(3, Application.loadedLevel);
	}

	static AICarScript Enemy(float mass)
	{
		GameObject enemy = At(Obj("Enemy"), 0, 0, 30);
		enemy.AddComponent<Rigidbody>().mass = mass;
		AICarScript script = Fill(enemy.AddComponent<AICarScript>());
		// Two materials, because the tests read the paint colour from materials[1].
		script.CarBody.gameObject.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		return script;
	}

	[Fact]
	public void Job15_EnemyCar_PaintWheelsDriveAndBullets()
	{
		AICarScript enemy = Enemy(1000);
		Engine.Frame();
		Assert.Contains(enemy.CarBody.renderer.materials[1].color, enemy.colors);
		Assert.NotEqual(0, enemy.frontWheel1.localRotation.x);
		// One frame moves the enemy from z 30 to 29.9. While IsPause is set, a frame leaves it
		// where it is.
		Near(29.9f, enemy.transform.position.z);
		GameOverScript.IsPause = true;
		Engine.Frame();
		Near(29.9f, enemy.transform.position.z);

		GameObject bullet = Obj("Bullet", "Bullet");
		// Three bullet hits leave the enemy alive and a fourth destroys it. The kill gives 250
		// points and one Destruction01.
		for (int i = 0; i < 3; i++) enemy.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet, Vector3.zero));
		Engine.Frame();
		Assert.True(enemy != null);
		enemy.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet, Vector3.zero));
		Engine.Frame();
		Assert.True(enemy == null);
		Assert.Equal(250, Car.Score_Count);
		Assert.Equal(1, Logged("Instantiate Destruction01(Clone)"));
	}

	[Fact]
	public void Job15_EnemyCar_HitsSensorsAndFalling()
	{
		GameObject car = At(Obj("Car"), 0, 0, 20);
		car.AddComponent<Collider>();
		AICarScript light = Enemy(1000), heavy = Enemy(5000), bus = Enemy(1000), sensing = Enemy(1000), falling = Enemy(1000);
		// Placed below y 0, this enemy is gone after the first frame.
		falling.transform.position = new Vector3(0, -1, 30);
		Engine.Frame();
		Assert.True(falling == null);

		// The light enemy is hit with two contact points and the heavy one (mass 5000) with one.
		// Together they log two Flash01 and one FlashRingFlame.
		light.gameObject.SendMessage("OnCollisionEnter", new Collision(car, Vector3.zero, Vector3.one));
		heavy.gameObject.SendMessage("OnCollisionEnter", new Collision(car, Vector3.zero));
		bus.gameObject.SendMessage("OnCollisionEnter", new Collision(Obj("Bus", "Bus"), Vector3.zero));
		sensing.Sensors();
		Assert.True(sensing.brake);
		Assert.Equal(2, Logged("Instantiate Flash01(Clone)"));
		Assert.Equal(1, Logged("Instantiate FlashRingFlame(Clone)"));
		Engine.Frame();
		Assert.True(bus == null);
		// Two seconds later only the light enemy is gone. The braking one lasts until five
		// seconds.
		Engine.Run(2);
		Assert.True(light == null && heavy != null && sensing != null);
		Engine.Run(3);
		Assert.True(sensing == null);
	}

	[Fact]
	public void Job15_ParkedCarAndPlainEnemyCar()
	{
		GameObject parked = At(Obj("Parked"), -9, 3, 30);
		parked.AddComponent<Renderer>().materials = new[] { new Material(), new Material(), new Material() };
		ParkCarScript park = parked.AddComponent<ParkCarScript>();
		AICarScript2 plain = Fill(At(Obj("Enemy"), 0, 0, 30).AddComponent<AICarScript2>());
		Engine.Frame();
		Assert.Contains(parked.renderer.materials[2].color, park.colors);

		// A hit by the Car makes one explosion on the parked car.
		parked.SendMessage("OnCollisionEnter", new Collision(Obj("Car"), Vector3.zero));
		Assert.Equal(1, Logged("Instantiate Destruction01(Clone)"));
		GameObject bullet = Obj("Bullet", "Bullet");
		for (int i = 0; i < 4; i++) plain.gameObject.SendMessage("OnCollisionEnter", new Collision(bullet, Vector3.zero));
		Engine.Run(0.3f);
		Assert.True(parked == null && plain == null);
		// Neither the parked car nor the plain AICarScript2 enemy scores, unlike AICarScript's
		// 250.
		Assert.Equal(0, Car.Score_Count);
	}

	/// <summary>
	/// Each row gives the script, the target's tag, the score expected, the volume as it appears in
	/// the log line, and the count of Destruction01 clones expected.
	/// </summary>
	[Theory]
	[InlineData(typeof(FireScript), "Traffic", 0, "0.2", 1)]
	[InlineData(typeof(FireScript), "Police", 100, "0.5", 1)]
	[InlineData(typeof(FireScript2), "Car", 50, "0.25", 1)]
	[InlineData(typeof(FireScript2), "Van", 100, "0.5", 1)]
	[InlineData(typeof(FireScript2), "Bus", 0, "1", 2)]
	public void Job16_Projectiles(Type script, string tag, int score, string volume, int explosions)
	{
		Obj("Car").AddComponent<SoundSystem>().DestroyCar = Clip("Boom");
		GameObject shot = Obj("Shot"), missed = Obj("Missed"), target = Obj("Target", tag);
		shot.AddComponent(script);
		missed.AddComponent(script);
		Engine.Frame();

		shot.SendMessage("OnCollisionEnter", new Collision(target, Vector3.zero, Vector3.one));
		// The missed shot is destroyed once it leaves view, with no collision.
		missed.SendMessage("OnBecameInvisible");
		Engine.Frame();
		Assert.True(shot == null && target == null && missed == null);
		Assert.Equal(score, Car.Score_Count);
		Assert.Equal(explosions, Logged("Instantiate Destruction01(Clone)"));
		Assert.Equal(1, Logged("PlayClipAtPoint Boom " + volume));
	}

	[Fact]
	public void Job17_HealthAndAmmoBars()
	{
		Car.Health_Count = 50;
		Car.Bullets = 30;
		HealthScript bars = Obj("Traffic").AddComponent<HealthScript>();
		Engine.Frame();
		// 50 health reads as 0.5 and 30 bullets as 0.6, so the bars scale health by 1/100 and
		// bullets by 1/50.
		Assert.Equal(0.5f, bars.Health);
		Assert.Equal(0.6f, bars.Bullets);
		Assert.Null(GameObject.Find("iTween Camera Fade"));

		// At 5 health, within one second the camera fade rises above alpha 0.3. At 50 health no
		// fade object existed.
		Car.Health_Count = 5;
		Engine.Run(1);
		Assert.True(GameObject.Find("iTween Camera Fade").guiTexture.color.a > 0.3f);
	}

	[Fact]
	public void Job18_GameOverSummary()
	{
		Car.Score_Count = 10;
		Car.Km_Count = 2.5f;
		Car.Bullets = 5;
		Car.GameTopSpeed = 120.4f;
		PlayerPrefs.SetInt("TotalScore", 100);
		Presentation summary = Fill(Obj("Summary").AddComponent<Presentation>());
		Vector3 hitRow = summary.Gui_Hit.transform.position;
		summary.Gui_Pilar.AddComponent<GUITexture>().color = Color.gray;

		Engine.Frame();
		// TotalScore goes from the stored 100 to 245, the 100 plus the 145 shown as this run's
		// score. Top speed 120.4 shows as 120.
		Assert.Equal("10 10 5 120 145 245 $", string.Join(" ", new[] { summary.Text_Hit, summary.Text_Km, summary.Text_Bullets, summary.Text_TopSpeed, summary.Text_Score, summary.Text_TotalScore }.Select(t => t.text)));
		Assert.Equal(245, PlayerPrefs.GetInt("TotalScore"));

		Engine.Run(1.1f);
		// After 1.1 s the hit row is still sliding in, between -0.4 and -0.2. By 2.6 s it is back
		// at its starting place.
		Assert.InRange(summary.Gui_Hit.transform.position.x, -0.4f, -0.2f);
		Engine.Run(1.5f);
		Near(hitRow, summary.Gui_Hit.transform.position);
		Near(0.6f, summary.Gui_Km.transform.position.x);
		Near(0.75f, summary.btn_Play.transform.position.x);
		Assert.Equal(1, summary.Gui_Pilar.guiTexture.color.a);
	}

	[Fact]
	public void Job19_Restart()
	{
		Obj("Restart").AddComponent<ResatartGame>();
		Engine.Frame();
		Assert.Equal(100, Car.Health_Count);
		Assert.Equal(3, Application.loadedLevel);

		// A second instance, with Escape held, goes to level 1 instead.
		Obj("Restart").AddComponent<ResatartGame>();
		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Job20_ScreenFade()
	{
		Application.loadedLevel = 2;
		GameObject fade = Obj("Fade");
		fade.AddComponent<GUITexture>().color = Color.black;
		fade.AddComponent<FadeInOut>();

		// The scene fades in from black first, about 2 s, and only then fades to black.
		Engine.Run(1);
		Assert.Equal(2, Application.loadedLevel);
		Assert.InRange(fade.guiTexture.color.a, 0.1f, 0.3f);
		Engine.Run(2.5f);
		// By 3.5 s the texture covers the whole screen, alpha is between 0.8 and 0.95, and level 2
		// is still loaded. Level 0 loads by 4 s.
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), fade.guiTexture.pixelInset);
		Assert.InRange(fade.guiTexture.color.a, 0.8f, 0.95f);
		Assert.Equal(2, Application.loadedLevel);
		Engine.Run(0.5f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Job21_SoundEffects()
	{
		SoundSystem sounds = Obj("Car").AddComponent<SoundSystem>();
		sounds.SkidCar = Clip("Skid");
		sounds.CarHaroon = Clip("Horn");
		Engine.Frame();
		// SkidAudio is private, so it is read through reflection.
		var skid = (AudioSource)typeof(SoundSystem).GetField("SkidAudio", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sounds);
		Assert.True(skid.loop && skid.isPlaying);
		Assert.Same(sounds.SkidCar, skid.clip);
		Assert.Equal(0, skid.volume);

		sounds.HaroonSound(0.7f);
		Assert.Equal(1, Logged("PlayClipAtPoint Horn 0.7"));
		// A skid at 0.5 sets the volume to 0.8. Skid(false) sets it back to 0.
		sounds.Skid(true, 0.5f);
		Near(0.8f, skid.volume);
		sounds.Skid(false, 0.5f);
		Assert.Equal(0, skid.volume);
	}

	[Fact]
	public void Job22_SoundZone()
	{
		GameObject zone = Obj("Zone");
		zone.AddComponent<AudioSource>().volume = 0;
		zone.AddComponent<SoundController>();
		SoundToggler toggler = Obj("Toggler").AddComponent<SoundToggler>();
		// With a one-second fade, the volume is about 0.5 after half a second and 1 after 1.1 s.
		// Leaving brings it back to 0 in the same time.
		toggler.fadeTime = 1;
		Engine.Frame();

		toggler.gameObject.SendMessage("OnTriggerEnter", Trigger("Player"));
		Engine.Run(0.5f);
		Assert.True(zone.audio.isPlaying);
		Near(0.5f, zone.audio.volume, 0.05f);
		Engine.Run(0.6f);
		Assert.Equal(1, zone.audio.volume);

		toggler.gameObject.SendMessage("OnTriggerExit", Trigger("Player"));
		Engine.Run(1.1f);
		Assert.Equal(0, zone.audio.volume);
	}

	[Fact]
	public void Job23_SkidMarks()
	{
		GameObject car = Obj("Car");
		Rigidbody body = car.AddComponent<Rigidbody>();
		// Kinematic, so Rigidbody.Step never moves the car. The velocities set below only feed the
		// wheel's sideways slip.
		body.isKinematic = true;
		WheelCollider wheel = At(Obj("Wheel", parent: car), 0, 1, 0).AddComponent<WheelCollider>();
		wheel.radius = 0.4f;
		wheel.suspensionDistance = 0.3f;
		Collider ground = Obj("Ground").AddComponent<Collider>();
		// The ground box spans y -0.5 to 0.5. A ray down from the wheel at y 1 meets its top at
		// 0.5. The expected mark height 0.9 matches 0.5 plus the radius 0.4. With no ground, 0.7
		// matches 1 less the suspensionDistance of 0.3.
		ground.size = new Vector3(100, 1, 100);
		SkidMarks mark = Obj("Mark").AddComponent<SkidMarks>();
		mark.CorrespondingCollider = wheel;
		mark.skidMarkPrefab = Obj("SkidMark");

		Engine.Frame();
		Near(new Vector3(0, 0.9f, 0), mark.transform.position);
		Assert.False(mark.skidMarkPrefab.activeSelf);
		// With the wheel unrotated, the slip is the velocity's x. A slip of 0.9 shows the mark,
		// 0.78 keeps it, and -0.75 hides it.
		body.velocity = new Vector3(0.9f, 0, 0);
		Engine.Frame();
		Assert.True(mark.skidMarkPrefab.activeSelf);
		body.velocity = new Vector3(0.78f, 0, 0);
		Engine.Frame();
		Assert.True(mark.skidMarkPrefab.activeSelf);
		body.velocity = new Vector3(-0.75f, 0, 0);
		Engine.Frame();
		Assert.False(mark.skidMarkPrefab.activeSelf);

		ground.gameObject.SetActive(false);
		Engine.Frame();
		Near(new Vector3(0, 0.7f, 0), mark.transform.position);
	}

	[Fact]
	public void Job24_IgnoreCollisions()
	{
		Collider self = Obj("Self").AddComponent<Collider>(), a = Obj("A").AddComponent<Collider>(), b = Obj("B").AddComponent<Collider>();
		self.gameObject.AddComponent<IgnoreCollisions>().ignoreCollisionWith = new[] { a, b };
		Engine.Frame();
		Assert.True(Physics.GetIgnoreCollision(a, self) && Physics.GetIgnoreCollision(self, b));
		// Each pair is ignored in either order. A and B were never paired, so they are not
		// ignored.
		Assert.False(Physics.GetIgnoreCollision(a, b));
	}
}
