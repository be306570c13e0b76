using UnityEngine;

/// <summary>
/// Places a boss marker on the map from the boss's world X and Z.
/// </summary>
public class MapaBossPosition : MonoBehaviour {
	
	public GameObject map;
	public Transform BotTrp;
	private Transform tr;
	public float cx=-88;
	public float cy=43.5f;
	public float kx=-0.54473686f;
	public float ky = 0.54210526f;
	void Start()
	{ 
        tr = transform;
		
	}
	void OnEnable()
	{
		// A marker is enabled while it is instantiated, before Start runs and before its boss is given.
		tr = transform;
		if (BotTrp == null) return;
		// Map position is world * k + c; with the defaults a boss at world X 100 lands at 100 *
		// -0.5447 - 88, about -142.5.
		tr.localPosition = new Vector3((BotTrp.position.x * kx + cx), (BotTrp.position.z * ky + cy),0);
		// The marker turns opposite to the boss's yaw, since map Z rotation runs the other way.
		tr.localEulerAngles = new Vector3(0,0,-BotTrp.localEulerAngles.y);	
	}
	
	void Update () {
		 tr.localPosition = new Vector3((BotTrp.position.x * kx + cx), (BotTrp.position.z * ky + cy),0);
		 tr.localEulerAngles = new Vector3(0,0,-BotTrp.localEulerAngles.y);
	}
}
