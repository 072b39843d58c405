using UnityEngine;

[System.Serializable]
public class checkPoint : MonoBehaviour
{
	private int checkCount;
	
	/* Called by checkManager on the first load. */	
	public virtual void setCheckCount(int x)
	{
		checkCount = x;
	}
	
	/* Called by checkManager after a reload: the index is the child position, as checkManager gave it. */	
	public virtual void activate()
	{
		checkCount = transform.GetSiblingIndex();
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player")
		{
			transform.parent.SendMessage("setBoolCheck", checkCount);
			transform.parent.SendMessage("IncCount");
			gameObject.active = false;
		}
	}
}
