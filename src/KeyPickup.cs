/*
 * Pickup interaction: without transitionLevel it sets the static boss-key flag and deactivates;
 * with one, it hides child renderers, waits for the sound and loads that level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KeyPickup : MonoBehaviour
{
	
	public string transitionLevel;
	
	public KeyPickup()
	{
		transitionLevel=string.Empty;
	}
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	public virtual IEnumerator Interact ()
	{
		if(transitionLevel==string.Empty)
			DeathMarkCheckpoints.hasBossKey=true;
		if(audio)
		{
			// Copies the sound to a new object so playback outlives this one's deactivation; its
			// timeout is clip length plus 0.1 s.
			GameObject audioObj = new GameObject("PickupSound");		
			audioObj.transform.position = transform.position;		
			((TimedObjectDestructorDB)audioObj.AddComponent(typeof(TimedObjectDestructorDB))).timeOut = audio.clip.length + .1f;			
			AudioSource aO = (AudioSource)audioObj.AddComponent(typeof(AudioSource));
			aO.clip = audio.clip;
			aO.volume = audio.volume;
			aO.pitch = audio.pitch;
			aO.Play();
			aO.loop = false;
			aO.rolloffMode = AudioRolloffMode.Linear;			
		}
		gameObject.GetComponent("HighlightFX").SendMessage("HighlightOff");
		if(transitionLevel!=string.Empty)
		{
			foreach(Transform child in gameObject.transform)
			{
				if(child.renderer)
				{
					child.renderer.enabled=false;
				}
			}
			// No audio source means no wait.
			yield return new WaitForSeconds(audio ? audio.clip.length + .1f : 0f);
			Application.LoadLevel(transitionLevel);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	public virtual void Main ()
	{
	}

}
