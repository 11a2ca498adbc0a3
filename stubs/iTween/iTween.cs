// Stand-in for iTween (Bob Berkebile's tweening library): MoveTo, RotateTo, Stop, Hash, EaseType.
// As in the real library a tween is an iTween component on the tweened GameObject; it runs in Update on
// game time, then sends "oncomplete" to "oncompletetarget" and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInCubic,
		easeOutExpo
	}

	// what kind of tween ("move" or "rotate"), its arguments (keys lower case) and progress
	[NonSerialized] public string type;
	public Hashtable tweenArguments;
	[NonSerialized] public bool isRunning;
	bool isLocal;
	float time, delay, runningTime;
	EaseType easeType;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hashTable = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		for (int i = 0; i < args.Length - 1; i += 2)
			hashTable.Add(args[i], args[i + 1]);
		return hashTable;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, "rotate");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween item in target.GetComponents<iTween>())
			item.Dispose();
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		Hashtable clean = new Hashtable(args.Count);
		foreach (DictionaryEntry item in args)
			clean[item.Key.ToString().ToLower()] = item.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.tweenArguments = clean;
		// Only time, delay, easetype and islocal are read here; a speed argument, which the real
		// library can use in place of time, is ignored.
		tween.time = clean.Contains("time") ? Convert.ToSingle(clean["time"]) : 1f;
		tween.delay = clean.Contains("delay") ? Convert.ToSingle(clean["delay"]) : 0f;
		// A string ease name makes this cast throw, whereas the real iTween also accepts the name
		// as a string.
		tween.easeType = clean.Contains("easetype") ? (EaseType)clean["easetype"] : EaseType.easeOutExpo;
		tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
	}

	void Update()
	{
		if (tweenArguments == null)
			return;
		if (!isRunning)
		{
			delay -= Time.deltaTime;
			if (delay > 0)
				return;
			TweenStart();
		}
		runningTime += Time.deltaTime;
		float percentage = time > 0 ? Mathf.Clamp01(runningTime / time) : 1f;
		Apply(percentage);
		if (percentage >= 1f)
			TweenComplete();
	}

	void TweenStart()
	{
		// a newer tween of the same kind replaces a running one on the same object
		foreach (iTween item in GetComponents<iTween>())
			if (item != this && item.isRunning && item.type == type)
				item.Dispose();
		isRunning = true;
		Hashtable a = tweenArguments;
		if (type == "move")
		{
			from = isLocal ? transform.localPosition : transform.position;
			to = from;
			if (a.Contains("position"))
				to = a["position"] is Transform ? ((Transform)a["position"]).position : (Vector3)a["position"];
		}
		else
		{
			// RotateTo's rotation argument is not read here, only x, y and z, unlike the real
			// library, which takes a Vector3 or Transform target.
			from = isLocal ? transform.localEulerAngles : transform.eulerAngles;
			to = from;
		}
		if (a.Contains("x")) to.x = Convert.ToSingle(a["x"]);
		if (a.Contains("y")) to.y = Convert.ToSingle(a["y"]);
		if (a.Contains("z")) to.z = Convert.ToSingle(a["z"]);
		if (type == "rotate")
			// shortest way round, as iTween's clerp
			to = new Vector3(Clerp(from.x, to.x), Clerp(from.y, to.y), Clerp(from.z, to.z));
	}

	static float Clerp(float start, float end)
	{
		float diff = end - start;
		if (diff < -180f) diff = 360f - start + end;
		else if (diff > 180f) diff = -(360f - end + start);
		return start + diff;
	}

	void Apply(float percentage)
	{
		Vector3 v = percentage >= 1f ? to : new Vector3(Ease(from.x, to.x, percentage), Ease(from.y, to.y, percentage), Ease(from.z, to.z, percentage));
		if (type == "move")
		{
			if (isLocal) transform.localPosition = v;
			else transform.position = v;
		}
		else
		{
			if (isLocal) transform.localEulerAngles = v;
			else transform.eulerAngles = v;
		}
	}

	float Ease(float start, float end, float value)
	{
		end -= start;
		switch (easeType)
		{
		case EaseType.easeInCubic:
			return end * value * value * value + start;
		case EaseType.easeOutExpo:
			return end * (-Mathf.Pow(2, -10 * value) + 1) + start;
		default:
			return end * value + start;
		}
	}

	void TweenComplete()
	{
		Hashtable a = tweenArguments;
		Dispose();
		if (a.Contains("oncomplete"))
		{
			GameObject target = a.Contains("oncompletetarget") ? (GameObject)a["oncompletetarget"] : gameObject;
			target.SendMessage((string)a["oncomplete"], a["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Dispose()
	{
		isRunning = false;
		tweenArguments = null;
		Destroy(this);
	}
}
