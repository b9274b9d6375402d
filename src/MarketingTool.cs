using UnityEngine;

public class MarketingTool : MonoBehaviour {

	public MarketingTool()
	{
	}

	public void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
