/*
 * Moves this map marker to follow the player's world position and heading. It maps world x and z
 * linearly through kx, ky, cx and cy, and turns the marker opposite to the player's y rotation.
 */
using UnityEngine;

public class MapaPosition : MonoBehaviour {
	private static MapaPosition _instance;

	public static MapaPosition Instance {
		get {
			if (_instance==null) {
				_instance = FindObjectOfType<MapaPosition>();
				if (_instance==null) {
					GameObject go = new GameObject("MapaPosition");
					_instance = go.AddComponent<MapaPosition>();
				}
			}
			return _instance;
		}
	}


	
	private Transform tr;
	public Transform pltr;

	private RectTransform rt;
	public float cx=-88;
	public float cy=43.5f;
	public float kx=-0.54473686f;
	public float ky = 0.54210526f;
	
	void Start () {
	}
	void OnEnable()
	{
		tr = transform;
		
		// The player is looked up by the object name "FPSController" on every enable.
		pltr=GameObject.Find("FPSController").transform;
		// A player at world x 0, z 0 sits at local (cx, cy).
		tr.localPosition = new Vector3((pltr.position.x * kx + cx), (pltr.position.z * ky + cy),0);
		tr.localEulerAngles = new Vector3(0,0,-pltr.localEulerAngles.y);	
	}
	
	void Update () {
		 tr.localPosition = new Vector3((pltr.position.x * kx + cx), (pltr.position.z * ky + cy),0);
		 tr.localEulerAngles = new Vector3(0,0,-pltr.localEulerAngles.y);
	}
}
