// Stand-in for the Unity engine (not the engine itself): sound, GUI, lights, cameras and materials
// without a device or a renderer. Components keep their values; sounds are logged as they play,
// and drawing draws nothing.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { Played("Play", clip, volume); isPlaying = true; }
		/// <summary>
		/// The delay is ignored in this stub: the clip is logged and isPlaying turns true at once,
		/// unlike Unity, which starts the clip after the given seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Played("PlayDelayed", clip, volume); isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Played("PlayOneShot", clip, volumeScale); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { Played("PlayClipAtPoint", clip, volume); }

		static void Played(string how, AudioClip clip, float volume)
		{
			Debug.Log(how + " " + ((object)clip == null ? "null" : clip.name) + " " + volume.ToString(CultureInfo.InvariantCulture));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a shader in this stub, unlike Unity, where Shader.Find returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(1, 1, 1, 1);
		}
	}

	public class Renderer : Component
	{
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Animation : Behaviour
	{
		public void CrossFade(string animation) { Debug.Log("CrossFade " + animation); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.Live().Where(go => go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}

	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
	}
}
