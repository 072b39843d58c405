/*
 * Player-only trigger door. With no key needed, or the static boss-key flag set, it plays its
 * sound, flags the black overlay drawn by OnGUI, and loads the named level; otherwise each child's
 * sound plays in sequence with a camera shake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Door : MonoBehaviour
{
	
	public string level;
	public bool requiresKey;
	private DeathMarkCheckpoints DMC;
	private bool fadeblack;
	public Texture deadTexture;
	
	public Door()
	{

	}
	// Use this for initialization
	public virtual void Start ()
	{
		DMC = (DeathMarkCheckpoints)GameObject.Find("Arbitor").GetComponent(typeof(DeathMarkCheckpoints));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
	
	public virtual IEnumerator OnTriggerEnter (Collider col)
	{
		if(col.tag=="Player")
		{
			if(!requiresKey||DeathMarkCheckpoints.hasBossKey)
			{
				fadeblack=true;
				if(audio)
				{
					audio.Play();
					// Waits clip length minus 0.5 s, so a 2 s clip loads the level after 1.5 s.
					yield return new WaitForSeconds(audio.clip.length-.5f);
				}		
				if(!string.IsNullOrEmpty(level))
					Application.LoadLevel(level);
			}
			else
			{
				foreach(Transform child in gameObject.transform)
				{
					if(child.audio)
					{
						child.audio.Play();
						CameraShake.ShakeCam(.35f,10,child.audio.clip.length);
						yield return new WaitForSeconds(child.audio.clip.length);//sync
					}
				}
			}
		}		
		
		
	}
	
	public virtual void OnGUI ()
	{
		// Overlay is skipped when no level is set.
		if(string.IsNullOrEmpty(level))
			return;
		if (deadTexture != null && fadeblack) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), deadTexture);		
		}
	}
	
	public virtual void Main ()
	{
	}

}
