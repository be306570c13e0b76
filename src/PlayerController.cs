using UnityEngine;

/// <summary>
/// On the player (FPSController). Walking into a loot source offers it to GameController.
/// </summary>
public class PlayerController : MonoBehaviour {
	public PlayerData playerData;
	public bool isActive = true;
	public int money;

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Loot")) {
			GameController.Instance.ProcessLoot(other, true);
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.CompareTag("Loot")) {
			GameController.Instance.ProcessLoot(other, false);
		}
	}

	/// <summary>
	/// Stops the player and shows the lose screen; GameController.NewLife undoes it.
	/// </summary>
	public void Death () {
		isActive = false;
		Time.timeScale = 0;
		GameController.Instance.HideJOY();
		GameController.Instance.ScreenLose.SetActive(true);
	}
}
