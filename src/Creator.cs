using UnityEngine;

/// <summary>
/// Keeps the object being built on the ground in front of the player until the build button
/// places it.
/// </summary>
public class Creator : MonoBehaviour {
	public GameObject obj;
	public ItemType objtype;
	public float distance = 3f;

	public void UpdateObj2 (GameObject go) {
		obj = go;
	}

	void Update () {
		if (obj != null) {
			Transform pltr = GameController.Instance.pltr;
			RaycastHit hit;
			if (Physics.Raycast(pltr.position + pltr.forward * distance, Vector3.down, out hit)) {
				obj.transform.position = hit.point;
			}
		}
	}

	/// <summary>
	/// The build button: the object stays where it is and one item of its type is used.
	/// </summary>
	public void Build () {
		if (obj != null) {
			obj = null;
			GameController.Instance.ConsumeItem(objtype);
			GameController.Instance.btnCreator.transform.localScale = Vector3.zero;
			GameController.Instance.Slider.transform.localScale = Vector3.zero;
		}
	}
}
