// Stand-in for the iTween tweening plug-in: MoveTo, MoveBy, RotateBy, ScaleTo, PunchScale and
// Stop with the keys that the scripts pass. A tween is a component of its object, so it stops when
// the object is deactivated or destroyed. Positions are local: the scripts tween with islocal or
// on top-level objects.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuint, easeInBack, easeOutBack, easeInOutExpo, easeInOutBack }

	private enum Kind { Move, Rotate, Scale, Punch }

	private Kind kind;
	private bool relative, begun, stopped, pingPong, realTime;
	private Hashtable args;
	private Vector3 from, to;
	private float delay, time, elapsed;
	private EaseType ease;

	/// <summary>Keys are taken in either case.</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, false);

	public static void MoveBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Move, true);

	/// <summary>Counts in whole turns.</summary>
	public static void RotateBy(GameObject target, Hashtable args) => Launch(target, args, Kind.Rotate, true);

	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, args, Kind.Scale, false);

	/// <summary>Swells the scale by the amounts given and settles back.</summary>
	public static void PunchScale(GameObject target, Hashtable args) => Launch(target, args, Kind.Punch, false);

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.components.OfType<iTween>().ToArray())
		{
			tween.stopped = true;
			Destroy(tween);
		}
	}

	private static void Launch(GameObject target, Hashtable args, Kind kind, bool relative)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.relative = relative;
		tween.args = args;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		object ease = args["easetype"] ?? EaseType.linear;
		tween.ease = ease is EaseType type ? type : (EaseType)Enum.Parse(typeof(EaseType), (string)ease);
		tween.pingPong = string.Equals(args["looptype"] as string, "pingPong", StringComparison.OrdinalIgnoreCase);
		tween.realTime = args["ignoretimescale"] is bool ignore && ignore;
	}

	private static float Number(Hashtable args, string key, float defaultValue) =>
		args.ContainsKey(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : defaultValue;

	private void Update()
	{
		if (stopped) return;
		float delta = realTime ? EngineHost.FrameTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= delta;
			return;
		}
		if (!begun) Begin();
		elapsed += delta;
		float p = Math.Min(elapsed / time, 1f);
		Apply(kind == Kind.Punch ? from + to * (MathF.Sin(MathF.PI * p) * (1f - p)) : from + (to - from) * Ease(p));
		if (p < 1f) return;
		if (pingPong)
		{
			(from, to) = (to, from);
			elapsed = 0f;
			return;
		}
		stopped = true;
		Destroy(this);
		if (args["oncomplete"] is string message) ((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(message);
	}

	private void Begin()
	{
		begun = true;
		from = kind == Kind.Move ? transform.localPosition : kind == Kind.Rotate ? transform.localEulerAngles : transform.localScale;
		float turn = kind == Kind.Rotate ? 360f : 1f;
		to = kind == Kind.Punch ? Vector3.zero : from;
		to.x = Axis("x", to.x, turn);
		to.y = Axis("y", to.y, turn);
		to.z = Axis("z", to.z, turn);
	}

	private float Axis(string key, float current, float unit) =>
		args.ContainsKey(key) ? (relative ? current : 0f) + Number(args, key, 0f) * unit : current;

	private void Apply(Vector3 value)
	{
		if (kind == Kind.Move) transform.localPosition = value;
		else if (kind == Kind.Rotate) transform.localEulerAngles = value;
		else transform.localScale = value;
	}

	private float Ease(float p)
	{
		const float s = 1.70158f, s2 = s * 1.525f;
		switch (ease)
		{
			case EaseType.easeOutQuint:
				return 1f - MathF.Pow(1f - p, 5f);
			case EaseType.easeInBack:
				return p * p * ((s + 1f) * p - s);
			case EaseType.easeOutBack:
				p -= 1f;
				return p * p * ((s + 1f) * p + s) + 1f;
			case EaseType.easeInOutExpo:
				if (p <= 0f || p >= 1f) return p;
				return p < 0.5f ? MathF.Pow(2f, 20f * p - 10f) / 2f : 1f - MathF.Pow(2f, -20f * p + 10f) / 2f;
			case EaseType.easeInOutBack:
				p *= 2f;
				if (p < 1f) return p * p * ((s2 + 1f) * p - s2) / 2f;
				p -= 2f;
				return (p * p * ((s2 + 1f) * p + s2) + 2f) / 2f;
			default:
				return p;
		}
	}
}
