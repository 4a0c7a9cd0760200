// Working replacement for the LeanTween tweening library: tweens advance on the engine's frames
// from a hidden DontDestroyOnLoad runner object and interpolate linearly (eases are recorded but
// all play as linear). There is no time scale here, so the time-scale setters change nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum LeanTweenType
{
	easeInQuad,
	easeInOutQuad,
	easeInSine,
	easeOutBack,
	easeOutBounce,
	easeInElastic,
	easeOutElastic
}

public class LTDescr
{
	internal GameObject target;
	internal Func<float> getFrom;
	internal float from, to, time, delay, elapsed;
	internal Action<float> apply;
	internal Action<float> onUpdate;
	internal Action onComplete;
	internal bool pingPong, begun, reversed;
	internal int loopCount = 1;
	internal LeanTweenType ease;

	public LTDescr setDelay (float delay)
	{
		this.delay = delay;
		return this;
	}

	public LTDescr setEase (LeanTweenType ease)
	{
		this.ease = ease;
		return this;
	}

	public LTDescr setOnUpdate (Action<float> onUpdate)
	{
		this.onUpdate = onUpdate;
		return this;
	}

	public LTDescr setOnComplete (Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	/// <summary>
	/// Out and back, each leg one loop; forever unless setLoopCount follows.
	/// </summary>
	public LTDescr setLoopPingPong ()
	{
		pingPong = true;
		loopCount = -1;
		return this;
	}

	public LTDescr setLoopCount (int loopCount)
	{
		this.loopCount = loopCount;
		return this;
	}

	public LTDescr setIgnoreTimeScale (bool ignore)
	{
		return this;
	}

	public LTDescr setUseEstimatedTime (bool useEstimatedTime)
	{
		return this;
	}

	/// <summary>
	/// Advances by dt; returns false once the tween has finished.
	/// </summary>
	internal bool Advance (float dt)
	{
		if (target.destroyed) {
			return false;
		}
		if (!begun) {
			delay -= dt;
			if (delay > 0) {
				return true;
			}
			begun = true;
			dt = -delay;
			from = getFrom ();
		}
		elapsed += dt;
		float ratio = time <= 0 ? 1 : Math.Min (1, elapsed / time);
		float value = reversed ? to + (from - to) * ratio : from + (to - from) * ratio;
		apply (value);
		onUpdate?.Invoke (value);
		if (ratio < 1) {
			return true;
		}
		elapsed = 0;
		reversed = pingPong && !reversed;
		if (loopCount > 0 && --loopCount == 0) {
			onComplete?.Invoke ();
			return false;
		}
		return true;
	}
}

public class LeanTween : MonoBehaviour
{
	static readonly List<LTDescr> tweens = new List<LTDescr> ();
	static LeanTween runner;

	void Update ()
	{
		foreach (LTDescr tween in tweens.ToList ()) {
			bool running = true;
			Engine.Run (() => running = tween.Advance (Time.deltaTime));
			if (!running) {
				tweens.Remove (tween);
			}
		}
	}

	static LTDescr Add (GameObject target, Func<float> getFrom, float to, float time, Action<float> apply)
	{
		if (runner == null) {
			var go = new GameObject ("~LeanTween");
			runner = go.AddComponent<LeanTween> ();
			DontDestroyOnLoad (go);
		}
		var tween = new LTDescr { target = target, getFrom = getFrom, to = to, time = time, apply = apply };
		tweens.Add (tween);
		return tween;
	}

	public static LTDescr value (GameObject target, float from, float to, float time)
	{
		return Add (target, () => from, to, time, v => { });
	}

	/// <summary>
	/// Scales from the scale that the object has when the tween begins.
	/// </summary>
	public static LTDescr scale (GameObject target, Vector3 to, float time)
	{
		Transform t = target.transform;
		Vector3 start = Vector3.zero;
		return Add (target, () => {
			start = t.localScale;
			return 0;
		}, 1, time, r => t.localScale = start + Vector3.Scale (to - start, new Vector3 (r, r, r)));
	}

	public static LTDescr moveLocalX (GameObject target, float to, float time)
	{
		Transform t = target.transform;
		return Add (target, () => t.localPosition.x, to, time, v => t.localPosition.x = v);
	}

	public static LTDescr moveLocalY (GameObject target, float to, float time)
	{
		Transform t = target.transform;
		return Add (target, () => t.localPosition.y, to, time, v => t.localPosition.y = v);
	}
}
