using UnityEngine;

[System.Serializable]
public class TriggerMusicPlayer : MonoBehaviour
{
	
	public TriggerMusicPlayer()
	{

	}
	// Use this for initialization
	public virtual void Start ()
	{
		// Music starts on load whatever the player does; the trigger handlers below take no
		// action.
		gameObject.audio.Play();
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual void OnTriggerEnter (Collider myTrigger)
	{
		if(myTrigger.tag == "Player")
		{
		}
	}
	
	public virtual void OnTriggerExit (Collider myTrigger)
	{
		if(myTrigger.tag == "Player")
		{
		}
	}

	public virtual void Main ()
	{
	}

}
