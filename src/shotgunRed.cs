/*
 * Each frame, sweeps a sphere from the screen center of the camera named mainCam and tints this
 * object red if anything is hit, white otherwise.
 */
using UnityEngine;

[System.Serializable]
public class shotgunRed : MonoBehaviour
{
	GameObject cam;
	
	public virtual void Start()
	{
		cam = GameObject.Find("mainCam");
	}
	
	public virtual void Update()
	{
		
		// Layers 0 and 8, giving mask 257.
		var mask = (1<<0) | (1<<8);                
		var ray = cam.camera.ScreenPointToRay(new Vector2(Screen.width / 2,Screen.height / 2));// creates ray based on centered crosshair location               
              
		// Radius 1.7, range 55 units.
		var hits = Physics.SphereCastAll( ray,1.7F, 55, mask );
												
		System.Array.Sort(hits, Comparison);
			
			if (hits.Length > 0)
			{
				renderer.material.color = Color.red;
			}
			else
			{
				renderer.material.color = Color.white;
			}
		
	}
	
	public virtual int Comparison(RaycastHit x, RaycastHit y)
	{
		return x.distance.CompareTo(y.distance);
	}
	
	public virtual void Main()
	{
	}
	
}
