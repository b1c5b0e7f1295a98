// Stand-in for the iTween tweening library: each tween is an iTween component on its target that
// moves, scales, shakes, punches, fades or changes volume over its time after its delay, in game
// time, then sends its oncomplete message (with oncompleteparams) to oncompletetarget and removes
// itself. A new tween of the same kind on a target ends the one already running there.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// EaseType is cut down to five names in this stub, while iTween defines many more, so any other
/// easetype string makes Enum.Parse in Launch throw here.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInBack, easeOutBack, easeInBounce, easeOutExpo
	}

	string method;
	Hashtable args;
	float delay;
	float duration;
	float elapsed;
	bool running;
	bool stopped;
	EaseType ease;
	bool local;
	Vector3 from;
	Vector3 to;
	float fromValue;
	float toValue;
	readonly System.Random shake = new System.Random();

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// A trailing key without a value is silently dropped here, whereas iTween logs an error
		// and returns null when given an odd number of arguments.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shakeposition", args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", args); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, "punchposition", args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", args); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, "audio", args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }

	/// <summary>Ends every tween on the target at once, without its oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Dispose();
	}

	static void Launch(GameObject target, string method, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
		// Only delay, time, easetype and islocal are read here; keys that iTween honours, such as
		// speed, looptype, onstart and onupdate, are ignored by this stub.
		tween.duration = Number(args, "time", 1);
		tween.ease = args.ContainsKey("easetype") ? (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString()) : EaseType.easeOutExpo;
		tween.local = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	void Update()
	{
		if (stopped) return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if (t < 1f) return;
		Dispose();
		if (args.ContainsKey("oncomplete"))
		{
			GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
	}

	void Begin()
	{
		running = true;
		foreach (iTween other in gameObject.GetComponents<iTween>())
			if (other != this && other.running && !other.stopped && other.method == method) other.Dispose();
		switch (method)
		{
			case "move":
			case "punchposition":
			case "shakeposition":
				from = local ? transform.localPosition : transform.position;
				to = method == "move" ? Target(from, "position") : Amount(from);
				break;
			case "scale":
			case "punchscale":
				from = transform.localScale;
				to = method == "scale" ? Target(from, "scale") : Amount(Vector3.zero);
				break;
			case "shakerotation":
				from = transform.localEulerAngles;
				to = Amount(Vector3.zero);
				break;
			case "audio":
				fromValue = GetComponent<AudioSource>() != null ? GetComponent<AudioSource>().volume : 0;
				// Only the volume is tweened; iTween's AudioTo can also tween pitch and take an
				// audiosource key, both ignored here.
				toValue = Number(args, "volume", fromValue);
				break;
			case "color":
				fromValue = ColorOf().a;
				// Only the alpha changes; the color, r, g and b keys that iTween's ColorTo reads
				// are ignored.
				toValue = Number(args, "a", fromValue);
				break;
		}
	}

	/// <summary>The "position" or "scale" vector, or the current one with "x", "y" and "z" put in.</summary>
	Vector3 Target(Vector3 current, string key)
	{
		if (args.ContainsKey(key))
		{
			object v = args[key];
			return v is Transform ? (local ? ((Transform)v).localPosition : ((Transform)v).position) : (Vector3)v;
		}
		return new Vector3(Number(args, "x", current.x), Number(args, "y", current.y), Number(args, "z", current.z));
	}

	Vector3 Amount(Vector3 fallback)
	{
		if (args.ContainsKey("amount")) return (Vector3)args["amount"];
		return new Vector3(Number(args, "x", 0), Number(args, "y", 0), Number(args, "z", 0));
	}

	void Apply(float t)
	{
		float e = Ease(t);
		switch (method)
		{
			case "move":
				SetPosition(from + (to - from) * e);
				break;
			case "scale":
				transform.localScale = from + (to - from) * e;
				break;
			case "shakeposition":
				SetPosition(t < 1f ? from + Shake(to, t) : from);
				break;
			case "shakerotation":
				transform.localEulerAngles = t < 1f ? from + Shake(to, t) : from;
				break;
			case "punchposition":
				SetPosition(from + to * Punch(t));
				break;
			case "punchscale":
				transform.localScale = from + to * Punch(t);
				break;
			case "audio":
				if (GetComponent<AudioSource>() != null) GetComponent<AudioSource>().volume = fromValue + (toValue - fromValue) * e;
				break;
			case "color":
				Color c = ColorOf();
				c.a = fromValue + (toValue - fromValue) * e;
				SetColor(c);
				break;
		}
	}

	void SetPosition(Vector3 p)
	{
		if (local) transform.localPosition = p;
		else transform.position = p;
	}

	/// <summary>A random offset within the amount, fading out over the tween.</summary>
	Vector3 Shake(Vector3 amount, float t)
	{
		float fade = 1f - t;
		return new Vector3(amount.x * Rand() * fade, amount.y * Rand() * fade, amount.z * Rand() * fade);
	}

	float Rand() { return (float)(shake.NextDouble() * 2 - 1); }

	/// <summary>Springs out to the full amount and settles back, ending where it began.</summary>
	static float Punch(float t)
	{
		return t >= 1f ? 0 : Mathf.Sin(t * Mathf.PI * 3) * (1f - t);
	}

	Color ColorOf()
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (sprite != null) return sprite.color;
		Renderer r = GetComponent<Renderer>();
		return r != null ? r.material.color : Color.white;
	}

	void SetColor(Color c)
	{
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (sprite != null) sprite.color = c;
		else if (GetComponent<Renderer>() != null) GetComponent<Renderer>().material.color = c;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInBack:
				return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack:
				float u = t - 1;
				return u * u * ((s + 1) * u + s) + 1;
			case EaseType.easeInBounce:
				return 1f - Bounce(1f - t);
			default:
				return t >= 1f ? 1f : 1f - Mathf.Pow(2, -10 * t);
		}
	}

	static float Bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
