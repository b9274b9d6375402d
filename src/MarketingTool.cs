using UnityEngine;

/// <summary>
/// Both callbacks are empty, so this component does nothing at runtime.
/// </summary>
public class MarketingTool : MonoBehaviour {

	public void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
