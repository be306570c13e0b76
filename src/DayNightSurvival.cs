using UnityEngine;

/// <summary>
/// The time of day as a fraction of a day; past the end of a day a new one begins.
/// </summary>
public class DayNightSurvival : MonoBehaviour {
	public float time;
	public float dayLength = 600f;

	void Update () {
		AddTime(Time.deltaTime / dayLength);
	}

	public void AddTime (float fraction) {
		time += fraction;
		while (time >= 1f) {
			time -= 1f;
			GameController.Instance.Day++;
		}
	}
}
