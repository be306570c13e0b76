using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a stat as current/max in the Text on this object.
/// </summary>
public class StatBar : MonoBehaviour {
	private int max;
	private int current;

	public void SetMax (int value) {
		max = value;
		Show();
	}

	public void SetCurrent (int value) {
		current = value;
		Show();
	}

	void Show () {
		GetComponent<Text>().text = current + "/" + max;
	}
}
