/*
 * Tints the object while hovered and lets the left mouse button drag it, keeping its screen depth
 * and the offset where it was grabbed.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class DragTransform : MonoBehaviour
{
	public Color mouseOverColor = Color.blue;
	private Color originalColor;
	
	public virtual void Start()
	{
		originalColor = renderer.sharedMaterial.color;
	}
	
	public virtual void OnMouseEnter()
	{
		renderer.material.color = mouseOverColor;
	}
	
	public virtual void OnMouseExit()
	{
		renderer.material.color = originalColor;
	}

	/* Coroutine to drag the creatures being clicked. */	
	public virtual IEnumerator OnMouseDown()
	{
		var screenSpace = Camera.main.WorldToScreenPoint(transform.position);
		// The offset keeps the grab point under the cursor, so the object does not jump to center
		// on it.
		var offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z));
		while (Input.GetMouseButton(0))
		{
			var curScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenSpace.z);
			
			var curPosition = Camera.main.ScreenToWorldPoint(curScreenSpace) + offset;
			transform.position = curPosition;
			
			// Resumes next frame; the drag ends when the button is released.
			yield return null;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
