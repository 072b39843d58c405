/*
 * After On is called, moves the object from its start toward endPos or the offset endCord over
 * time seconds, once waitTime has passed; idle at start, it deactivates itself.
 */
using UnityEngine;

[System.Serializable]
public class EventSpawn : MonoBehaviour
{
	
	public bool begin;
	public float waitTime;
	public Transform endPos;
	public bool coOrd;
	public Vector3 endCord;
	
	private Vector3 startpos;
	public float time;
	private float rate;
	private float i;
	private float wait;
	public EventSpawn()
	{

	}
	// Use this for initialization
	public virtual void Start ()
	{
		startpos = transform.position;
		// With time 2, rate is 0.5, so i reaches 1 after 2 seconds.
		rate = 1 / time;
		endCord = new Vector3(transform.position.x+endCord.x,transform.position.y+endCord.y,transform.position.z+endCord.z);//accounts for movement into position
		
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{		
			if (!(begin) && startpos == transform.position) {
				gameObject.SetActive(false);
				wait = Time.time + waitTime;				
			}		
		
		else if ( i < 1 && !(wait-Time.time>0)) {			
				i+= Time.deltaTime*rate;
				if(!coOrd)
					transform.position=Vector3.Lerp(startpos,endPos.position,i);
				else
					transform.position=Vector3.Lerp(startpos,endCord,i);
		}
		
		// Begin clears on arrival; being away from startpos then, the object is not hidden again.
		if (i >= 1) {
			begin=false;
		}
		
	}
	
	
	public virtual void On ()
	{
		
		i=0;
		
		begin = true;
	}
	
	public virtual void Main ()
	{
	}

}
