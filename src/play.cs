/*
 * Acts as a touch button that shows pressPlay while held. When a touch ends over it and its
 * GUITexture is named "play", it loads scene 1 and instantiates the "loading" prefab.
 */
using UnityEngine;

public class play : MonoBehaviour {
	
	private string btn_type;
	public Texture2D normalPlay ;
	public Texture2D pressPlay;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if(touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)){
					btn_type = guiTexture.name;
					guiTexture.texture = pressPlay;
				}
				if(touch.phase == TouchPhase.Stationary && guiTexture.HitTest (touch.position)){
					btn_type = guiTexture.name;
					guiTexture.texture = pressPlay;
					
				}
				// A touch that ends outside the button leaves the pressed texture shown and
				// triggers nothing.
				if(touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position)){
					btn_type = guiTexture.name;
					guiTexture.texture = normalPlay;
					play_btn();
				}
			} 
		}
	}

	void play_btn(){
		if(btn_type == "play"){
			Application.LoadLevel(1);
			Instantiate(Resources.Load("loading"));
		}	
	}
	
}
