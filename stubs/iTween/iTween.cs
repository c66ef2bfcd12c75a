// Stand-in for the iTween plugin: ValueTo, MoveTo and AudioTo tweens run as iTween components over Engine frames, with SendMessage callbacks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuart }
	public enum LoopType { none }

	string type;
	Hashtable args;
	float time, runningTime;
	bool started, unscaled;
	EaseType easeType;
	object from, to;
	AudioSource audioSource;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		}
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "audio");
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		if (type != "value") {
			// As iTween does, a new tween of the same kind replaces a running one on the object.
			foreach (iTween old in target.GetComponents<iTween>()) {
				if (old.type == type) {
					Destroy(old);
				}
			}
		}
		var tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
		// Keys that are not read here, such as delay, have no effect in this stub, whereas iTween
		// waits for a given delay before starting.
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		// Without an easetype this stub eases linearly, unlike iTween, whose default ease type is
		// easeOutExpo.
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
	}

	void Update()
	{
		if (!started) {
			started = true;
			Begin();
		} else {
			runningTime += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		}
		float t = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(easeType == EaseType.easeOutQuart ? 1f - (float)Math.Pow(1f - t, 4) : t);
		if (t >= 1f) {
			Call("oncomplete", args["oncompleteparams"]);
			Destroy(this);
		}
	}

	void Begin()
	{
		if (type == "value") {
			from = args["from"];
			to = args["to"];
		} else if (type == "move") {
			from = transform.position;
			to = args["position"];
		} else {
			audioSource = (AudioSource)args["audiosource"];
			from = audioSource.volume;
			to = args["volume"];
		}
	}

	void Apply(float p)
	{
		if (type == "move") {
			Vector3 a = (Vector3)from, b = (Vector3)to;
			transform.position = a + (b - a) * p;
			return;
		}
		float start = Convert.ToSingle(from), end = Convert.ToSingle(to), value = start + (end - start) * p;
		if (type == "audio") {
			audioSource.volume = value;
		} else {
			Call("onupdate", value);
		}
	}

	void Call(string callback, object value)
	{
		var method = args[callback] as string;
		if (method == null) {
			return;
		}
		var target = args[callback + "target"] as GameObject ?? gameObject;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}
}
