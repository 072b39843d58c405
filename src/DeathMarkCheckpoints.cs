using UnityEngine;

/// <summary>
/// Sits on the object named "Arbitor"; holds whether the boss key has been taken.
/// </summary>
[System.Serializable]
public class DeathMarkCheckpoints : MonoBehaviour
{
	public static bool hasBossKey;
}
