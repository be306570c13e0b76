// Stand-in for the analytics SDK: nothing is sent; each event is logged.
using UnityEngine;

public class LANRIDORFlurry
{
	static LANRIDORFlurry instance;
	public static LANRIDORFlurry Instance { get { return instance ?? (instance = new LANRIDORFlurry()); } }

	public void pSetEventStr(string name) { Debug.Log("[analytics] " + name); }
	public void pSetEventKeyVal(string key, string value) { Debug.Log("[analytics] " + key + ": " + value); }
}
