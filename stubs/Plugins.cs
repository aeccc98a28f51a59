// Stand-ins for the plug-ins the games use: TextMeshPro's text (TMPro), Unity UI's button (UnityEngine.UI),
// GAF's baked movie clip player (GAF.Core) and the LeanTween tweening library. Only what the games call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
	public class TMP_Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
	}
}

namespace GAF.Core
{
	public struct GAFSettings
	{
		public float targetFPS;
	}

	// Plays named frame sequences (their lengths set by the scene) at settings.targetFPS.
	public class GAFBakedMovieClip : MonoBehaviour
	{
		public GAFSettings settings = new GAFSettings { targetFPS = 30 };
		public Dictionary<string, int> sequences = new Dictionary<string, int>();
		public string sequence { get; private set; }
		public Vector4 color;
		bool loop, playing;
		float frame;

		public int currentFrameNumber => (int)frame;
		public bool isPlaying() => playing;
		public void setColorAndOffset(Vector4 color, Vector4 offset) => this.color = color;

		public void setSequence(string name, bool loop)
		{
			sequence = name;
			this.loop = loop;
			frame = 0;
			playing = true;
		}

		void Update()
		{
			int frames = sequences.GetValueOrDefault(sequence ?? "", 1);
			frame += playing ? Time.deltaTime * settings.targetFPS : 0;
			if (frame >= frames)
			{
				frame = loop ? frame % frames : frames - 1;
				playing = loop;
			}
		}
	}
}

public class LTDescr
{
	internal GameObject target;
	internal Action<float> apply;
	internal Func<float, float> ease = t => t;
	internal float time, duration;
	internal int legs;
	internal bool back;

	public LTDescr setEaseInOutSine() { ease = t => (1 - Mathf.Cos(Mathf.PI * t)) / 2; return this; }
	public LTDescr setEaseOutSine() { ease = t => Mathf.Sin(t * Mathf.PI / 2); return this; }

	// count there-and-back trips; -1 for ever.
	public LTDescr setLoopPingPong(int count) { legs = count < 0 ? -1 : 2 * count - 1; return this; }
}

public static class LeanTween
{
	internal static List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Vector3 from = go.transform.position;
		return Add(go, time, p => go.transform.position = Vector3.Lerp(from, to, p));
	}

	public static LTDescr moveX(GameObject go, float to, float time)
	{
		float from = go.transform.position.x;
		return Add(go, time, p => go.transform.position = new Vector3(Mathf.Lerp(from, to, p), go.transform.position.y, go.transform.position.z));
	}

	public static LTDescr alphaCanvas(CanvasGroup group, float to, float time)
	{
		float from = group.alpha;
		return Add(group.gameObject, time, p => group.alpha = from + (to - from) * p);
	}

	public static bool isTweening(GameObject go) => tweens.Exists(t => t.target == go);

	static LTDescr Add(GameObject target, float duration, Action<float> apply)
	{
		LTDescr tween = new LTDescr { target = target, duration = duration, apply = apply };
		tweens.Add(tween);
		return tween;
	}

	internal static void Update(float deltaTime)
	{
		foreach (LTDescr t in tweens.ToArray())
		{
			t.time = Math.Min(t.time + deltaTime, t.duration);
			float p = t.duration > 0 ? t.time / t.duration : 1;
			t.apply(t.ease(t.back ? 1 - p : p));
			if (t.time < t.duration)
			{
				continue;
			}
			if (t.legs == 0)
			{
				tweens.Remove(t);
			}
			t.legs -= t.legs > 0 ? 1 : 0;
			t.back = !t.back;
			t.time = 0;
		}
	}
}
