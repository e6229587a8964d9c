using UnityEngine;

public class adsController: MonoBehaviour {
	public GoogleMobileAdsDemoScript bannerComponent;
	// Use this for initialization
	void Start () {
		// Requested once on scene start; bannerComponent must be assigned.
		bannerComponent.RequestBanner();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
