using UnityEngine;
using System.Collections;

/// <summary>
/// The sound of a zone, faded in and out by SoundToggler as its trigger is entered and left.
/// </summary>
public class SoundController : MonoBehaviour
{
	public IEnumerator ControlSound(bool on, float fadeTime)
	{
		float start = audio.volume;
		float target = on ? 1 : 0;
		if (on && !audio.isPlaying)
			audio.Play();
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			audio.volume = Mathf.Lerp(start, target, t / fadeTime);
			yield return null;
		}
		audio.volume = target;
	}
}
