/*
 * Fades ref_fadeImage's alpha from its current value toward 1 or 0 in a coroutine. doFadeShan
 * stops the running fade by its name before starting again, so two fades never overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades its image in (fadeIn true) or out over fade_Time seconds.
/// </summary>
public class ScreenFader : MonoBehaviour {

	public Image ref_fadeImage;
	public float fade_Time = 1f;
	public bool fadeIn;

	public void doFadeShan ()
	{
		StopCoroutine ("fade_Screen");
		StartCoroutine ("fade_Screen");
	}

	IEnumerator fade_Screen ()
	{
		Color ref_color = ref_fadeImage.color;
		float from = ref_color.a;
		float to = fadeIn ? 1f : 0f;
		for (float t = 0; t < fade_Time; t += Time.deltaTime)
		{
			ref_color.a = Mathf.Lerp (from, to, t / fade_Time);
			ref_fadeImage.color = ref_color;
			yield return null;
		}
		// The loop stops before t reaches fade_Time, so this sets the exact end alpha; with
		// fade_Time 0 it is the only change.
		ref_color.a = to;
		ref_fadeImage.color = ref_color;
	}
}
