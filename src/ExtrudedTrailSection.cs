/*
 * Plain data record of a point, a transform matrix and a time.
 */
using UnityEngine;

[System.Serializable]
public class ExtrudedTrailSection
{
	
	public Vector3 point;
	public Matrix4x4 matrix;
	public float time;
	
	public ExtrudedTrailSection()
	{
	}
}
