using UnityEngine;

/// <summary>
/// Keeps the scrollbar handle at its smallest size.
/// </summary>
public class LateUpdateScale : MonoBehaviour {

UnityEngine.UI.Scrollbar sb;
	void Awake () {
		sb=GetComponent<UnityEngine.UI.Scrollbar>();
	}
	
	// LateUpdate is called once per frame, after every Update
	void LateUpdate () {
		// Reset every frame, so anything that resizes the handle is overridden.
		sb.size=0;
		
	}
}
