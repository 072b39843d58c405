/*
 * Component whose killMe method destroys the game object it is attached to.
 */
using UnityEngine;

[System.Serializable]
public class DestroyChild : MonoBehaviour
{
	
	public DestroyChild ()
	{
		
	}
	
	public virtual void killMe ()
	{
		Destroy (gameObject);
	}

	public virtual void Main ()
	{
	}
}
