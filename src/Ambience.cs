using UnityEngine;

[System.Serializable]
public class Ambience : MonoBehaviour
{
	
	private int pauseSamples;
	
	public Ambience()
	{

	}
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void Play ()
	{
		gameObject.audio.Play();
		// Set after Play so the sound resumes where Pause left it, not from the start.
		audio.timeSamples = pauseSamples;
	}
	
	public virtual void Pause ()
	{
		gameObject.audio.Pause();
		// Kept so the next Play can resume from this sample.
		pauseSamples = audio.timeSamples;
	}

	public virtual void Main ()
	{
	}

}
