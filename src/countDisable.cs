/*
 * Counts IncCount calls and, once they match the child count, activates and switches on every
 * creature.
 */
using UnityEngine;
using System;

[System.Serializable]
public class countDisable : MonoBehaviour
{
	public GameObject[] creatures;
	private int count;
	
	public virtual void IncCount()
	{
		count += 1;
		/* If all checkpoints have been reached, display creatures. */		
		if (count >= transform.childCount)
		{
			for (var i = 0; i < creatures.Length; i++)
			{
				creatures[i].active = true;
				creatures[i].SendMessage("On");
			}
		}
	}
	
	public virtual void resetCount()
	{
		count = 0;
	}
	
	public virtual void Main()
	{
	}
}
