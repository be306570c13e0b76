/*
 * Creates map markers for bosses under the mission map. If no instance exists in the scene,
 * Instance makes a bare one whose map prefab is unset.
 */
using UnityEngine;

public class MapaCreatePoints : MonoBehaviour
{
	private static MapaCreatePoints _instance;
	public static MapaCreatePoints Instance {
		get {
			if (_instance==null) {
				_instance = FindObjectOfType<MapaCreatePoints>();
				if (_instance==null) {
					GameObject go = new GameObject("MapaCreatePoints");
					_instance = go.AddComponent<MapaCreatePoints>();
				}
			}
			return _instance;
		}
	}
	public GameObject map;
	public void CreatePoint(GameObject bot)
	{
			
		GameObject prefObj = Instantiate(map);
		Debug.Log("Boss Indicator");
		// The boss is given before reparenting, so the marker's per-frame updates have a target.
		prefObj.GetComponent<MapaBossPosition>().BotTrp = bot.transform;
		prefObj.transform.parent=MissionController.Instance.Mapa;
	}
}
