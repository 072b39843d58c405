/*
 * Tracks which checkpoint children have been reached, in static fields that outlive this object.
 * The first Start numbers each child through setCheckCount, and children report that number back
 * to setBoolCheck; any later Start deactivates reached checkpoints and sends activate to the rest.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class checkManager : MonoBehaviour
{
	[NonSerialized]
	static private bool[] boolCheck;
	
	/* Variable firstTime needed for restoring checkpoints. */	
	[NonSerialized]
	static private bool firstTime = true;
	[NonSerialized]
	static private ArrayList objList;
	private bool resCheck = true;
	
	public virtual void Start()
	{
		if (firstTime)
		{
			objList = new ArrayList();
			// One flag per child, indexed by the number sent to that child.
			Array.Resize(ref boolCheck, transform.childCount);
			for (var i = 0; i < transform.childCount; i++)
			{
				boolCheck[i] = false;
				transform.GetChild(i).SendMessage("setCheckCount", i);
			}
			firstTime = false;
		}
		else
		{
			restoreCheckPoints();	
		}
	}
	
	/* Function called by the checkpoints child objects. */	
	public virtual void setBoolCheck(int x)
	{
		if (boolCheck[x] == false)
		{
			boolCheck[x] = true;
		}
	}
	
	/* Restore the checkpoints if the player skips one. */	
	public virtual void restoreCheckPoints()
	{
		for (var i = 0; i < transform.childCount; i++)
		{
			var obj = transform.GetChild(i).gameObject;
			if (boolCheck[i] == true)
			{
				obj.active = false;
			}
			else
			{
				obj.SendMessage("activate");
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
