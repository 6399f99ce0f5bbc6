// Stand-in for the iTween animation plug-in (not the plug-in itself), written from the game's calls.
// Each call adds a tween to its target that moves, turns or fades it over "time" after "delay",
// a frame at a time and linearly, through the engine stand-in's loop. Frames advance it even
// while the game is paused. Keys that the callers pass and that change nothing here, such as
// "easeType" and "looptype", are ignored.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	static GameObject cameraFade;
	float time, delay, elapsed;
	Func<Action<float>> begin;
	Action<float> step;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, () => Move(target, target.transform.position, Axes(args, target.transform.position)));
	}

	// Jumps to the given place, then moves back to where the target stood.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, () => Move(target, Axes(args, target.transform.position), target.transform.position));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		Launch(target, args, () => Move(target, target.transform.position, target.transform.position + Axes(args, Vector3.zero)));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, () =>
		{
			Vector3 from = target.transform.eulerAngles, to = Axes(args, from);
			return t => target.transform.eulerAngles = new Vector3(Mathf.LerpAngle(from.x, to.x, t), Mathf.LerpAngle(from.y, to.y, t), Mathf.LerpAngle(from.z, to.z, t));
		});
	}

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Hash("time", time), () => Fade(target, Alpha(target), alpha));
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Launch(target, args, () => Fade(target, Number(args, "alpha", 0), Alpha(target)));
	}

	// A full-screen texture whose alpha the camera fade calls tween; one at a time.
	public static GameObject CameraFadeAdd(Texture2D texture)
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			cameraFade.AddComponent<GUITexture>().color = new Color(0.5f, 0.5f, 0.5f, 0);
			cameraFade.guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
		}
		cameraFade.guiTexture.texture = texture;
		return cameraFade;
	}

	public static void CameraFadeTo(float amount, float time) { FadeTo(cameraFade, amount, time); }

	public static void CameraFadeDestroy()
	{
		if (cameraFade != null) Destroy(cameraFade);
	}

	static void Launch(GameObject target, Hashtable args, Func<Action<float>> begin)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		tween.begin = begin;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < delay) return;
		if (step == null) step = begin();
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		step(t);
		if (t >= 1) Destroy(this);
	}

	static Action<float> Move(GameObject target, Vector3 from, Vector3 to)
	{
		return t => target.transform.position = Vector3.Lerp(from, to, t);
	}

	static Action<float> Fade(GameObject target, float from, float to)
	{
		return t =>
		{
			float a = Mathf.Lerp(from, to, t);
			GUITexture texture = target.guiTexture;
			GUIText text = target.guiText;
			if (texture != null) texture.color = WithAlpha(texture.color, a);
			else if (text != null) text.color = WithAlpha(text.color, a);
			else target.renderer.material.color = WithAlpha(target.renderer.material.color, a);
		};
	}

	static float Alpha(GameObject target)
	{
		GUITexture texture = target.guiTexture;
		GUIText text = target.guiText;
		return texture != null ? texture.color.a : text != null ? text.color.a : target.renderer.material.color.a;
	}

	static Color WithAlpha(Color c, float a) { return new Color(c.r, c.g, c.b, a); }

	static Vector3 Axes(Hashtable args, Vector3 basis)
	{
		return new Vector3(Number(args, "x", basis.x), Number(args, "y", basis.y), Number(args, "z", basis.z));
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}
}
