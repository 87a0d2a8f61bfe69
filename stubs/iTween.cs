// A small replacement for iTween, a third-party Unity script that no registry serves (not iTween's code):
// FadeTo, ScaleTo and MoveTo tween the object's material alpha, scale and position linearly over the time.
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Fade, Scale, Move }

	Kind kind;
	Vector3 from, to;
	float duration, elapsed;

	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Add(target, Kind.Fade, new Vector3(target.renderer.material.color.a, 0, 0), new Vector3(alpha, 0, 0), time);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Add(target, Kind.Scale, target.transform.localScale, scale, time);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Add(target, Kind.Move, target.transform.position, position, time);
	}

	static void Add(GameObject target, Kind kind, Vector3 from, Vector3 to, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.duration = time;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		Vector3 value = Vector3.Lerp(from, to, elapsed / duration);
		if (kind == Kind.Fade) {
			Material material = renderer.material;
			material.color = new Color(material.color.r, material.color.g, material.color.b, value.x);
		} else if (kind == Kind.Scale)
			transform.localScale = value;
		else
			transform.position = value;
	}
}
