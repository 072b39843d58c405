using UnityEngine;

[System.Serializable]
public class SendOn : MonoBehaviour
{
	
	public GameObject[] creatures;
	
	public SendOn()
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
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if(other.tag=="Player"){
			for(int i=0;i<creatures.Length;i++)
			{
				// Must come before SendMessage, because On is not delivered to an inactive object.
				creatures[i].active=true;//in case object was disabled before
				creatures[i].SendMessage("On");
			}
		}
	}

	public virtual void Main ()
	{
	}

}
