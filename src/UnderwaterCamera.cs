using UnityEngine;

/// <summary>
/// On the player's camera: under while the camera is below the water level.
/// </summary>
public class UnderwaterCamera : MonoBehaviour {
	public float waterLevel;

	public bool isUnder {
		get { return transform.position.y < waterLevel; }
	}
}
