/*
 * Loads scenes by name or index and hides the loading window once the GBNHZinit load callback
 * fires.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	public GameObject loadingWindow;
	
	void ClearPrefs () {
		Application.LoadLevel(0);
	}
		
	void Start () {
		// These two subscriptions are undone at different points: the load listener in OnDestroy
		// and the clear-prefs handler in OnDisable.
		LANRIDORCheatGUI.OnClearPrefs += ClearPrefs;
		GBNHZinit.AddOnLoadListener( OnLoad);
	}

	/// <summary>
	/// Only loading by name records the "Start Mode Survival" event.
	/// </summary>
	public void LoadLevel(string levelName) {
		LANRIDORFlurry.Instance.pSetEventStr("Start Mode Survival");
		Application.LoadLevel (levelName);
	}

	public void LoadLevel(int levelNumber) {
		Application.LoadLevel (levelNumber);
	}

	void OnLoad(bool ok)
	{
		loadingWindow.SetActive(false);
	}

	void OnDestroy () {
		GBNHZinit.RemoveOnLoadListener(OnLoad);
	}

	void OnDisable () {
		LANRIDORCheatGUI.OnClearPrefs -= ClearPrefs;
	}
}
