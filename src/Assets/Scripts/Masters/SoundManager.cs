using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{
	static List<AudioSource> sources = new List<AudioSource>();

	// Plays the clip on a source that is free, or on a new one.
	public static AudioSource PlaySFXSound(AudioClip clip, float volume = 1f)
	{
		sources.RemoveAll(s => !s);
		AudioSource source = sources.Find(s => !s.isPlaying);
		if (source == null)
		{
			source = new GameObject("SFX").AddComponent<AudioSource>();
			sources.Add(source);
		}
		source.clip = clip;
		source.volume = volume * GetSFXVolume();
		source.Play();
		return source;
	}

	public static float GetSFXVolume()
	{
		return PlayerPrefs.HasKey("SFXVolume") ? PlayerPrefs.GetInt("SFXVolume") / 100f : 1f;
	}
}
