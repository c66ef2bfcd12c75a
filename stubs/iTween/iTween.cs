// Stand-in for the iTween plugin: ValueTo, MoveTo and AudioTo tweens run as iTween components over Engine frames, with SendMessage callbacks.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, OutQuart }
	public enum LoopType { none }

	string type;
	Hashtable args;
	float time, delay, runningTime;
	bool started, unscaled;
	EaseType easeType;
	object from, to;
	AudioSource audioSource;
	bool isLocal;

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
		tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		tween.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		tween.isLocal = args.Contains("islocal") && (bool)args["islocal"];
	}

	void Update()
	{
		float dt = unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f) {
			delay -= dt;
			return;
		}
		if (!started) {
			started = true;
			Begin();
			Call("onstart", args["onstartparams"]);
		} else {
			runningTime += dt;
		}
		float t = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(easeType == EaseType.OutQuart ? 1f - (float)Math.Pow(1f - t, 4) : t);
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
			from = isLocal ? transform.localPosition : transform.position;
			to = args["position"];
		} else {
			audioSource = args.Contains("audiosource") ? (AudioSource)args["audiosource"] : GetComponent<AudioSource>();
			from = audioSource.volume;
			to = args["volume"];
		}
	}

	void Apply(float p)
	{
		object value;
		if (from is Vector3 || to is Vector3) {
			Vector3 a = (Vector3)from, b = (Vector3)to;
			value = a + (b - a) * p;
		} else if (from is Color || to is Color) {
			Color a = (Color)from, b = (Color)to;
			value = new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p);
		} else {
			float a = Convert.ToSingle(from), b = Convert.ToSingle(to);
			value = a + (b - a) * p;
		}
		if (type == "move") {
			if (isLocal) transform.localPosition = (Vector3)value; else transform.position = (Vector3)value;
		} else if (type == "audio") {
			audioSource.volume = (float)value;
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
