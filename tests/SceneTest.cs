using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene, with the game's statics as a fresh start leaves them, and
/// builds the objects that its scene would hold.
/// </summary>
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		MainMenu2.SelectedStage = MainMenu2.SelectedMode = MainMenu2.SelectedCar = null;
		GameManager.IsHowTo = GameManager.IsResetCar = CameraFollow.IsBonusCar = false;
		GameManager.CameraAngle = GameManager.TimerCount = PlayerCar.NearBy = 0;
		PlayerCar.GameOver = PlayerCar.BeforeGameOver = PlayerCar.IsTurbo = false;
		GameOverScript.IsPause = PuaseScript.SoundPause = false;
		Car.Score_Count = Car.Health_Count = Car.Bullets = 0;
		Car.Km_Count = Car.GameTopSpeed = 0;
	}

	protected static GameObject Obj(string name, string tag = "Untagged", GameObject parent = null)
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	protected static Collider Trigger(string tag) { return Obj(tag, tag).AddComponent<Collider>(); }

	protected static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	protected static GameObject MainCamera()
	{
		GameObject camera = Obj("Main Camera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	/// <summary>Gives each empty object or component field of a script an object named after the field.</summary>
	protected static T Fill<T>(T script) where T : Component
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.GetValue(script) == null))
			if (f.FieldType == typeof(GameObject)) f.SetValue(script, Obj(f.Name));
			else if (f.FieldType.IsSubclassOf(typeof(Component))) f.SetValue(script, Obj(f.Name).AddComponent(f.FieldType));
		return script;
	}

	protected static int Logged(string line) { return Engine.Log.Count(l => l == line); }

	protected static void Near(float expected, float actual, float tolerance = 1e-3f)
	{
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + ", was " + actual);
	}
}
