// Stand-ins for the first-person kit's classes that the scripts call, written from those calls.
using System.Collections;
using UnityEngine;

/// <summary>Destroys its object timeOut seconds after it starts.</summary>
[System.Serializable]
public class TimedObjectDestructorDB : MonoBehaviour
{
	public float timeOut = 1;
	public virtual void Start () => Destroy(gameObject, timeOut);
}

/// <summary>Highlights its object until HighlightOff puts the highlight out.</summary>
[System.Serializable]
public class HighlightFX : MonoBehaviour
{
	public virtual void HighlightOff () => enabled = false;
}

/// <summary>Put on a camera: ShakeCam shakes it about its place, then stands it where it was.</summary>
[System.Serializable]
public class CameraShake : MonoBehaviour
{
	static System.Random random = new();
	float until;
	bool shaking;

	/// <summary>Shakes by up to amount, rate times a second, for seconds; a shake under way is extended.</summary>
	public static void ShakeCam (float amount, float rate, float seconds)
	{
		foreach (CameraShake s in FindObjectsOfType(typeof(CameraShake)))
		{
			s.until = Time.time + seconds;
			if (!s.shaking)
				s.StartCoroutine(s.Shake(amount, rate));
		}
	}

	IEnumerator Shake (float amount, float rate)
	{
		shaking = true;
		var home = transform.position;
		while (Time.time < until)
		{
			transform.position = home + new Vector3(Next(), Next(), Next()) * amount;
			yield return new WaitForSeconds(1 / rate);
		}
		transform.position = home;
		shaking = false;
	}

	static float Next () => (float)random.NextDouble() * 2 - 1;
}
