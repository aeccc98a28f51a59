/*
 * Plays sequences on the object's GAFBakedMovieClip; Play calls setSequence only when the name
 * differs, the clip has stopped or force is set, so repeat calls don't restart a running loop.
 * OnEnable force-restarts the default loop once one is set.
 */
using GAF.Core;
using UnityEngine;

public class AnimationLayer : MonoBehaviour
{
	string defaultAnimation;

	void OnEnable()
	{
		if (defaultAnimation != null)
		{
			Play(defaultAnimation, true, true);
		}
	}

	public void SetDefaultAnimation(string name)
	{
		defaultAnimation = name;
		Play(name, true);
	}

	// Force restarts the animation that is already playing.
	public void Play(string name, bool loop = false, bool force = false)
	{
		GAFBakedMovieClip clip = GetBakedMovieClip();
		if (force || clip.sequence != name || !clip.isPlaying())
		{
			clip.setSequence(name, loop);
		}
	}

	public bool IsCurrentAnimationPlaying()
	{
		return GetBakedMovieClip().isPlaying();
	}

	public GAFBakedMovieClip GetBakedMovieClip()
	{
		return GetComponent<GAFBakedMovieClip>();
	}
}
