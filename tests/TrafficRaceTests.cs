/*
 * Tests drive the racing game's scripts (daily bonus, player car pickups and crashes, camera and
 * engine pitch, physics and pooled traffic, the traffic destroyer, small effects and the back
 * button) inside a scripted scene. Each test builds only the objects a script looks up, then calls
 * handlers with SendMessage, steps frames or seconds through Engine, and checks the results.
 * Results show up in static flags such as PlayerCar.GameOver, in PlayerPrefs, in object state and
 * in counts of logged lines. Static selections such as MainMenu2.SelectedCar and PlayerPrefs
 * values are set before a helper builds the scene and steps its first frame.
 */
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The traffic race: jobs 1 to 9.</summary>
public class TrafficRaceTests : SceneTest
{
	/// <summary>
	/// Builds a main camera carrying a MainMenu2 whose money label is a fresh Text, then a
	/// DailyBonus panel, and steps one frame. The money label is there because the day-5 test reads
	/// the balance back from it.
	/// </summary>
	static DailyBonus Bonus()
	{
		MainCamera().AddComponent<MainMenu2>().Text_User_Money = Obj("Money").AddComponent<Text>();
		DailyBonus bonus = Fill(Obj("Panel").AddComponent<DailyBonus>());
		Engine.Frame();
		return bonus;
	}

	// The player car prefab under Players/, as the project holds it.
	static void CarAsset(string name)
	{
		// The object is named for its asset path and tagged "Player". The "PlayerCar" body child
		// and the Turbo_Fornt child are the objects the blocker and turbo tests check.
		GameObject car = Obj(name, "Player");
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>().clip = Clip("engine_loop");
		car.AddComponent<Animation>();
		car.AddComponent<PlayerCar>().Turbo_Fornt = Obj("Turbo_Fornt", parent: car);
		Obj("PlayerCar", parent: car).AddComponent<Renderer>();
		// Registering the car under Players/ is what lets Resources.Load in Race find it by name.
		Engine.AddAsset("Players/" + name, car);
	}

	// The race scene with the selected car loaded as the game's loader would.
	static GameObject Race(string selected)
	{
		// The selection is stored before the scene is built, and the bonus-car reset later returns
		// to this name.
		MainMenu2.SelectedCar = selected;
		MainCamera();
		Obj("ExtraSound").AddComponent<AudioSource>();
		Obj("Traffic").AddComponent<SpawnPool>();
		// Registers Player_0 to Player_12, thirteen cars, which are the names the bonus-car
		// regexes are drawn from.
		for (int i = 0; i <= 12; i++) CarAsset("Player_" + i);
		// The instance is named "<selected>(Clone)", which is the name the reset test expects to
		// see again.
		var car = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Players/" + selected, typeof(GameObject)), Vector3.zero, Quaternion.identity);
		Engine.Frame();
		return car;
	}

	/// <summary>
	/// Serves both MoveTraffic and MoveTraffic2. The component is bound as dynamic so the same
	/// three assignments work on either type; if a type lacked one of these members, the test would
	/// fail at run time rather than at compile time.
	/// </summary>
	static GameObject Traffic<T>(float x, float z) where T : MonoBehaviour
	{
		GameObject traffic = At(Obj("TrafficCar", "Traffic"), x, 0, z);
		traffic.AddComponent<Rigidbody>();
		dynamic move = traffic.AddComponent<T>();
		move.Child = Obj("Child", parent: traffic);
		move.BrakeLight = Obj("BrakeLight", parent: traffic);
		move.HeadLight = Obj("HeadLight", parent: traffic);
		return traffic;
	}

	[Fact]
	public void Job01_DailyBonus_FirstRunOffersDay1()
	{
		DailyBonus bonus = Bonus();

		// A first run stores today's day of the year as the install day.
		Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("Installed_Day"));
		// On day 1, only the first of the four buttons can be pressed.
		Assert.Equal(new[] { true, false, false, false }, new[] { bonus.btn_Day_1, bonus.btn_Day_2, bonus.btn_Day_3, bonus.btn_Day_4 }.Select(b => b.interactable));
		Assert.Equal("Day 1", bonus.Text_Day_1_Title.text);
	}

	[Fact]
	public void Job01_DailyBonus_Day5IsPaidOnceThenThePanelHides()
	{
		// Installed 4 days ago, in the year before when today is one of the first four days.
		PlayerPrefs.SetInt("Installed_Day", DateTime.Now.AddDays(-4).DayOfYear);
		PlayerPrefs.SetInt("UserMoney", 300);
		// Four days after install, the four slots read Day 5 to Day 8, so button 1 pays day 5.
		DailyBonus bonus = Bonus();
		Assert.Equal("Day 5 Day 6 Day 7 Day 8", string.Join(" ", new[] { bonus.Text_Day_1_Title, bonus.Text_Day_2_Title, bonus.Text_Day_3_Title, bonus.Text_Day_4_Title }.Select(t => t.text)));
		Assert.True(bonus.btn_Day_1.interactable);

		bonus.Btn_1_Click();
		Engine.Frame();

		// 300 already held plus the 5000 bonus gives 5300.
		Assert.Equal(5300, PlayerPrefs.GetInt("UserMoney"));
		Assert.Equal(5, PlayerPrefs.GetInt("Day_5"));
		Assert.Equal(1, Logged("Toast: $5000 Day-5 Bonus Money Recived."));
		Assert.Equal(1, Logged("PlayOneShot Bonus 1"));
		Assert.Equal(5300.ToString("C0"), Camera.main.GetComponent<MainMenu2>().Text_User_Money.text);
		// Unity's overloaded == reports a destroyed object as null, so this checks that the panel
		// object was destroyed.
		Assert.True(bonus.DailyBonusObject == null);

		// A panel built again with the same PlayerPrefs, where Day_5 is already recorded, starts
		// inactive, so the bonus is paid only once.
		Assert.False(Bonus().DailyBonusObject.activeSelf);
	}

	[Fact]
	public void Job02_Pickups_NearByTurboTimerAndTurboGenerate()
	{
		GameObject car = Race("Player_1");

		// A near miss is reported on trigger exit, not on enter.
		car.SendMessage("OnTriggerExit", Trigger("NearBy"));
		Assert.Equal(100, PlayerCar.NearBy);
		Assert.Equal(1, Logged("PlayOneShot swish 1"));

		Collider turbo = Trigger("Turbo"), timer = Trigger("BonusTimer");
		car.SendMessage("OnTriggerEnter", turbo);
		car.SendMessage("OnTriggerEnter", timer);
		Engine.Frame();
		Assert.True(PlayerCar.IsTurbo && car.GetComponent<PlayerCar>().Turbo_Fornt.activeSelf);
		// The turbo pickup is destroyed, while the timer pickup below is only deactivated.
		Assert.True(turbo == null);
		Assert.Equal(15, GameManager.TimerCount);
		Assert.False(timer.gameObject.activeSelf);

		// After ten seconds the turbo has ended and a new turbo pickup stands at z = 100.
		Engine.Run(10);
		Assert.False(PlayerCar.IsTurbo || car.GetComponent<PlayerCar>().Turbo_Fornt.activeSelf);
		Assert.Equal(100, GameObject.Find("turbo(Clone)").transform.position.z);
	}

	/// <summary>
	/// Selecting Player_0 always yields Player_12. Selecting Player_5 yields 1 to 4, 6 to 9 or 10,
	/// so neither the selected car nor 0, 11 or 12 is picked.
	/// </summary>
	[Theory]
	[InlineData("Player_0", @"^Player_12\(Clone\)$")]
	[InlineData("Player_5", @"^Player_([1-46-9]|10)\(Clone\)$")]
	public void Job02_Pickups_BonusCarAndItsReset(string selected, string bonusName)
	{
		GameObject car = Race(selected);
		// This speed must carry over to the bonus car, as checked by the velocity assertion
		// further down.
		car.rigidbody.velocity = new Vector3(0, 0, 12);

		car.SendMessage("OnTriggerEnter", Trigger("CarBonus"));
		Engine.Frame();
		GameObject bonus = GameObject.FindWithTag("Player");
		Assert.True(car == null);
		Assert.Matches(bonusName, bonus.name);
		Assert.Equal(12, bonus.rigidbody.velocity.z);
		Assert.True(CameraFollow.IsBonusCar);

		// CarReset sent to the bonus car swaps back to the selected car and raises
		// GameManager.IsResetCar.
		bonus.SendMessage("OnTriggerEnter", Trigger("CarReset"));
		Engine.Frame();
		Assert.Equal(selected + "(Clone)", GameObject.FindWithTag("Player").name);
		Assert.True(bonus == null);
		Assert.False(CameraFollow.IsBonusCar);
		Assert.True(GameManager.IsResetCar);
	}

	[Fact]
	public void Job03_CrashAndGameOver_BlockerHidesAndLiftsTheCar()
	{
		// The car starts at x = 2. The blocker hides its body and moves it to x = 0 and y = 10,
		// keeping z.
		GameObject car = At(Race("Player_1"), 2, 0, 50);

		car.SendMessage("OnTriggerEnter", Trigger("Blocker"));
		Assert.True(PlayerCar.BeforeGameOver);
		Assert.False(PlayerCar.GameOver);
		Assert.Equal(1, Logged("Instantiate FxExplosion(Clone)"));
		Assert.Equal(1, Logged("PlayOneShot CarColliderWithCar 1"));
		Assert.False(car.transform.FindChild("PlayerCar").gameObject.activeSelf);
		Assert.Equal(new Vector3(0, 10, 50), car.transform.position);

		// The game-over flag is raised only after a delay of up to 1.5 s, which also clears
		// BeforeGameOver.
		Engine.Run(1.5f);
		Assert.True(PlayerCar.GameOver);
		Assert.False(PlayerCar.BeforeGameOver);
	}

	[Fact]
	public void Job03_CrashAndGameOver_TrafficAheadEndsTheRunTrafficBehindDoesNot()
	{
		GameObject car = At(Race("Player_0"), 0, 0, 50);
		// With the player at z = 50, traffic at z = 45 is behind it and traffic at z = 52 is ahead
		// of it.
		GameObject behind = At(Obj("Behind", "Traffic"), 0, 0, 45), ahead = At(Obj("Ahead", "Traffic"), 0, 0, 52);

		// Hitting traffic that is behind neither ends the run nor removes that traffic.
		car.SendMessage("OnCollisionEnter", new Collision(behind, Vector3.zero));
		Assert.False(PlayerCar.BeforeGameOver);
		Assert.True(behind.activeSelf);

		car.SendMessage("OnCollisionEnter", new Collision(ahead, Vector3.zero));
		Assert.True(PlayerCar.BeforeGameOver);
		// Hitting traffic ahead despawns it to the Traffic pool and plays the Die animation.
		Assert.Equal(1, Logged("Despawn Ahead to Traffic"));
		Assert.Equal(1, Logged("CrossFade Die"));
		Engine.Run(1.5f);
		Assert.True(PlayerCar.GameOver);
	}

	/// <summary>
	/// At 35 m/s, Player_1 should reach an engine pitch of 1.5 and Player_0 a pitch of 2.4.
	/// </summary>
	[Theory]
	[InlineData("Player_1", 1.5f)]
	[InlineData("Player_0", 2.4f)]
	public void Job04_CameraAndEnginePitch(string selected, float pitch)
	{
		GameManager.IsHowTo = true;
		GameManager.CameraAngle = 2;
		GameObject car = At(Race(selected), 5, 0, 30);
		car.rigidbody.velocity = new Vector3(0, 0, 35);

		Engine.Frame();
		Near(pitch, car.audio.pitch);
		Transform camera = Camera.main.transform;
		// With camera angle 2 and the car at x = 5, the camera sits at x = 2, y = 8 and 4 m behind
		// the car, pitched 35 degrees.
		Near(new Vector3(2, 8, car.transform.position.z - 4), camera.position);
		Near(35, camera.eulerAngles.x);

		// While BeforeGameOver is set, the camera stays where it was.
		PlayerCar.BeforeGameOver = true;
		Vector3 held = camera.position;
		Engine.Frame();
		Assert.Equal(held, camera.position);

		// A bonus car takes the bonus placement, tilted one degree more.
		PlayerCar.BeforeGameOver = false;
		car.SendMessage("OnTriggerEnter", Trigger("CarBonus"));
		Engine.Frame();
		Near(36, camera.eulerAngles.x);
	}

	/// <summary>
	/// Forward means positive z. In TwoWay mode the side of the road sets the direction: x = 3
	/// drives forward and x = -3 drives backward.
	/// </summary>
	[Theory]
	[InlineData("OnWay", 0, 1)]
	[InlineData("TwoWay", 3, 1)]
	[InlineData("TwoWay", -3, -1)]
	[InlineData("WrongWay", 0, -1)]
	public void Job05_PhysicsTraffic_DrivesByMode(string mode, float x, int direction)
	{
		MainMenu2.SelectedMode = mode;
		MainMenu2.SelectedStage = "MainRoad_NightCity";
		// Each traffic test creates a Player-tagged object before any traffic is built.
		Obj("Player", "Player");
		GameObject traffic = Traffic<MoveTraffic>(x, 50);

		Engine.Run(1);
		// Headlights are on for the MainRoad_NightCity stage, and the UnderPass test below expects
		// them off.
		Assert.True(traffic.GetComponent<MoveTraffic>().HeadLight.activeSelf);
		Assert.Equal(direction, Math.Sign(traffic.rigidbody.velocity.z));
	}

	[Fact]
	public void Job05_PhysicsTraffic_KeptOnTheRoadHeldFarAheadRemovedBehind()
	{
		MainMenu2.SelectedMode = "OnWay";
		MainMenu2.SelectedStage = "MainRoad_UnderPass";
		Obj("Player", "Player");
		// One car is placed off the road at x = 9, one far ahead at z = 250 and one behind at z =
		// -40.
		GameObject wide = Traffic<MoveTraffic>(9, 10), far = Traffic<MoveTraffic>(0, 250), behind = Traffic<MoveTraffic>(0, -40);

		Engine.Run(0.1f);
		// In the UnderPass stage, x = 9 is pulled in to 6.5.
		Assert.Equal(6.5f, wide.transform.position.x);
		Assert.False(wide.GetComponent<MoveTraffic>().HeadLight.activeSelf);
		// Traffic far ahead is held back with drag 10 instead of being moved.
		Assert.Equal(10, far.rigidbody.drag);
		Assert.True(behind == null);
	}

	[Fact]
	public void Job05_PhysicsTraffic_Contacts()
	{
		GameObject player = Obj("Player", "Player");
		GameObject front = Traffic<MoveTraffic>(0, 20), rear = Traffic<MoveTraffic>(0, 10);
		rear.rigidbody.velocity = new Vector3(0, 0, 5);
		// Rotation is frozen first, so the next assertion can show that a player hit clears the
		// constraints.
		front.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

		front.SendMessage("OnCollisionEnter", new Collision(rear, Vector3.zero));
		// The front car stops the car that ran into it from behind.
		Assert.Equal(Vector3.zero, rear.rigidbody.velocity);

		// A player contact at x = +1 unfreezes the car, spawns side effects and hides its body.
		front.SendMessage("OnCollisionEnter", new Collision(player, new Vector3(1, 0, 20)));
		Assert.Equal(RigidbodyConstraints.None, front.rigidbody.constraints);
		Assert.Equal(1, Logged("Instantiate SideCollisionFx(Clone)"));
		Assert.False(front.GetComponent<MoveTraffic>().Child.activeSelf);
		Engine.Run(0.3f);
		// After 0.3 s the car has turned to a positive yaw of about 10 to 29 degrees, and it is
		// destroyed by 0.65 s.
		Assert.InRange(front.transform.eulerAngles.y, 9.9f, 29.1f);
		Engine.Run(0.35f);
		Assert.True(front == null);
	}

	[Fact]
	public void Job06_PooledTraffic_MovesOnlyInLevel1AndDespawnsBehind()
	{
		// Pooled traffic moves only while level 1 is loaded, which the second half of this test
		// checks.
		Application.loadedLevel = 1;
		MainMenu2.SelectedMode = "OnWay";
		Obj("Player", "Player");
		Obj("Traffic").AddComponent<SpawnPool>();
		GameObject lane = Traffic<MoveTraffic2>(5.5f, 10), middle = Traffic<MoveTraffic2>(0, 10);
		GameObject far = Traffic<MoveTraffic2>(5.5f, 170), behind = Traffic<MoveTraffic2>(0, -16);

		Engine.Run(1);
		// In one second, the lane car at x = 5.5 moves 5 m, the middle car 7.5 m and the far car
		// 2.5 m.
		Near(15, lane.transform.position.z);
		Near(17.5f, middle.transform.position.z);
		Near(172.5f, far.transform.position.z);
		// Traffic at z = -16 behind the player is despawned back to the pool.
		Assert.False(behind.activeSelf);
		Assert.Equal(1, Logged("Despawn TrafficCar to Traffic"));

		Application.loadedLevel = 2;
		Engine.Run(1);
		Near(15, lane.transform.position.z);
	}

	[Fact]
	public void Job06_PooledTraffic_Contacts()
	{
		GameObject player = Obj("Player", "Player");
		Obj("Traffic").AddComponent<SpawnPool>();
		GameObject blocked = Traffic<MoveTraffic2>(0, 20), front = Traffic<MoveTraffic2>(0, 30), rear = Traffic<MoveTraffic2>(0, 25), hit = Traffic<MoveTraffic2>(0, 40);
		// One frame is stepped before the contacts are sent.
		Engine.Frame();

		blocked.SendMessage("OnCollisionEnter", new Collision(At(Obj("Blocker", "Blocker"), 0, 0, 10), Vector3.zero));
		front.SendMessage("OnCollisionEnter", new Collision(rear, Vector3.zero));
		hit.SendMessage("OnCollisionEnter", new Collision(player, new Vector3(-1, 0, 40)));
		// A car that hits a blocker is removed.
		Assert.False(blocked.activeSelf);
		Assert.True(front.activeSelf);
		// When the car behind hits the car in front, the rear car is removed.
		Assert.False(rear.activeSelf);
		Assert.Equal(1, Logged("Instantiate SideCollisionFx(Clone)"));
		Engine.Run(0.3f);
		// A player contact at x = -1 turns the car to a negative yaw, about 330 to 349 degrees,
		// mirroring the MoveTraffic test.
		Assert.InRange(hit.transform.eulerAngles.y, 329.9f, 349.1f);
	}

	[Fact]
	public void Job07_TrafficDestroyer()
	{
		GameObject parent = At(Obj("Parent"), 1, 0, 5);
		GameObject destroyer = Obj("Destroyer", parent: parent);
		Collider trigger = destroyer.AddComponent<Collider>();
		destroyer.AddComponent<TrafficDestroy>();
		parent.transform.position = new Vector3(1, 0, 9);
		Engine.Frame();
		// After one frame the destroyer sits at its parent's position, even after the parent has
		// moved from z = 5 to z = 9.
		Assert.Equal(parent.transform.position, destroyer.transform.position);

		GameObject traffic = Obj("TrafficCar");
		// The collider belongs to a Traffic-tagged child, yet the parent TrafficCar is the object
		// destroyed.
		destroyer.SendMessage("OnTriggerEnter", Obj("Body", "Traffic", traffic).AddComponent<Collider>());
		Assert.False(destroyer.activeSelf && trigger.enabled);
		Engine.Run(0.1f);
		Assert.True(traffic == null);
		Engine.Run(0.5f);
		// The blink runs on the destroyer itself, so it must come back on.
		Assert.True(destroyer.activeSelf && trigger.enabled);

		// When the destroyer touches the player, the run ends at once.
		destroyer.SendMessage("OnTriggerEnter", Trigger("Player"));
		Assert.True(PlayerCar.GameOver);
	}

	[Fact]
	public void Job08_SmallEffects()
	{
		GameObject wreck = Obj("Wreck");
		wreck.AddComponent<DestroyCar>();
		GameObject nearBy = Obj("NearBy");
		nearBy.AddComponent<GUIText>();
		nearBy.AddComponent<NearByScript>();
		GameObject car = Obj("Car");
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);
		PlayerWheel wheel = Obj("Wheel").AddComponent<PlayerWheel>();
		wheel.player = car;
		wheel.wheelRadius = 0.5f;

		Engine.Run(0.95f);
		// After 0.95 s, the wreck has spun to a yaw of about 50 to 79 degrees.
		Assert.InRange(wreck.transform.eulerAngles.y, 49.9f, 79.1f);
		// The near-miss label has risen to y = 200 and faded fully out.
		Near(200, nearBy.transform.position.y);
		Assert.Equal(0, nearBy.guiText.color.a);
		// 0.95 s holds 47 fixed steps of 10 m/s · 0.02 s / 0.5 m.
		Near(Mathf.Repeat(47 * 0.4f * Mathf.Rad2Deg, 360), wheel.transform.eulerAngles.x, 0.05f);
	}

	[Fact]
	public void Job09_BackButtonQuitsWhenNoAdIsShown()
	{
		Obj("Back").AddComponent<StartAppBackPlugin>();
		Engine.Frame();
		// The first frame loads an ad and does not quit.
		Assert.Equal(1, Logged("StartApp: loadAd"));
		Assert.Equal(0, Logged("Quit"));

		Engine.PressKey(KeyCode.Escape);
		Engine.Frame();
		// Escape with no ad shown quits the application.
		Assert.Equal(1, Logged("Quit"));
	}
}
