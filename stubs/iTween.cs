// Stand-in for the iTween animation asset: RotateTo by a speed in degrees per second with an ease,
// eased over frames on the target object. Only the keys that the game passes: "y", "speed",
// "easetype", "islocal".
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutCubic, easeOutElastic }

	Vector3 from, to;
	float duration, elapsed;
	EaseType ease;
	bool local;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// Turns the object about y to the given angle, replacing a rotation already under way.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>()) Destroy(old);
		iTween t = target.AddComponent<iTween>();
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.from = t.local ? target.transform.localRotation.eulerAngles : target.transform.eulerAngles;
		t.to = new Vector3(t.from.x, (float)args["y"], t.from.z);
		t.duration = Mathf.Abs(t.to.y - t.from.y) / (float)args["speed"];
		t.ease = (EaseType)args["easetype"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration > 0f ? Mathf.Clamp(elapsed / duration, 0f, 1f) : 1f;
		float e = ease == EaseType.easeOutCubic
			? (p - 1f) * (p - 1f) * (p - 1f) + 1f
			: p == 1f ? 1f : (float)System.Math.Pow(2, -10 * p) * Mathf.Sin((p * 10f - 0.75f) * 2.0944f) + 1f;
		Quaternion r = Quaternion.Euler(from + (to - from) * e);
		if (local) transform.localRotation = r; else transform.rotation = r;
		if (p >= 1f) Destroy(this);
	}
}
