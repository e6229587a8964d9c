/*
 * Acts as a touch button on a GUITexture, and its action depends on the texture's name and on
 * which menu objects currently exist in the scene. When a touch ends over the button, Update calls
 * perform and perform_shoot. These look up overlay objects by name and message a "stats" object to
 * load or unload menus, or reload scenes, change Time.timeScale, or send Shoot and Zoom to the
 * player. The sound setting lives in PlayerPrefs "sound", where 0 means on, and is mirrored in
 * isSound.
 */
using UnityEngine;

public class btn_control : MonoBehaviour {
	
	private GameObject player;
	private string btn_type;
	public Texture2D normalPlay ;
	public Texture2D pressPlay;
	public int no;
	private GoogleMobileAdsDemoScript AdmobAds;
	public AudioClip zoom;
	public AudioClip zoomDelta;
	public int i;
	public AudioClip click_sound;



	// Use this for initialization
	void Start () {
		// Looked up by name once; perform_shoot and the zoom branch message it without checking.
		player = GameObject.Find ("Player");
	}

	/// <summary>
	/// Static, so all button instances share one toggle state. Awake sets it from the saved "sound".
	/// </summary>
	static bool isSound = true;

	void Awake() {
		// An unset "sound" key reads as 0, so sound starts on.
		isSound = PlayerPrefs.GetInt("sound") == 0;
		if(PlayerPrefs.GetInt("sound") == 0 && no == 1){
			AudioListener.volume = 1;
		}else if(gameObject.name == "sound"){
			AudioListener.volume = 0;
		}
		
		// The ad component is fetched and an interstitial requested only in scenes after index 0;
		// the pause branch later shows it.
		if(Application.loadedLevel > 0){
			AdmobAds = GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>();
			AdmobAds.RequestInterstitial();
		}
	}
	// Update is called once per frame
	void Update () {
		// Runs every frame before touch handling, so this texture is reapplied and a touch in the
		// same frame can override it.
		if(PlayerPrefs.GetInt("sound") == 0 && no == 1){
			guiTexture.texture = normalPlay;
		}else if(gameObject.name == "sound"){
			guiTexture.texture = pressPlay;
		}

		// Began and Stationary touches over the button show the pressed texture. Only a touch that
		// ends over it restores the normal texture and fires both handlers, so a touch ending
		// elsewhere triggers nothing.
		if (Input.touchCount > 0) {
						foreach (Touch touch in Input.touches) {
								if (touch.phase == TouchPhase.Began && guiTexture.HitTest (touch.position)) {
										btn_type = guiTexture.name;
										guiTexture.texture = pressPlay;		
								}
								if (touch.phase == TouchPhase.Stationary && guiTexture.HitTest (touch.position)) {
										btn_type = guiTexture.name;
										guiTexture.texture = pressPlay;
						
								}
								if (touch.phase == TouchPhase.Ended && guiTexture.HitTest (touch.position)) {
										btn_type = guiTexture.name;
										guiTexture.texture = normalPlay;
										perform ();
										perform_shoot ();
								}
						} 
				}
	}
	
	
	void perform_shoot (){
		if(btn_type == "fire"){
			// Shooting is ignored while any overlay menu object exists.
			if((GameObject.Find("level_up") || GameObject.Find("pause_menu") || GameObject.Find("game_over")) || GameObject.Find("map")){
			}else{
				player.SendMessage("Shoot");
			}
		}
		
		
	}
	
	/// <summary>
	/// The sections are separate if blocks, not else-ifs, so one press can match more than one
	/// section when several of these objects exist at once.
	/// </summary>
	void perform(){

		if(GameObject.Find("pause_menu")){
			if(btn_type == "resume"){
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",4);
                Time.timeScale = 1;
			}
			if(btn_type == "retry"){
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",4);
				Instantiate(Resources.Load("loading"));
				Application.LoadLevel(Application.loadedLevel);
				// Time.timeScale is global and survives scene loads, so it is reset here to keep
				// the reloaded scene from staying frozen.
				Time.timeScale = 1;
			}
			if(btn_type == "menu"){
				Time.timeScale = 1;
				Instantiate(Resources.Load("loading"));
				Application.LoadLevel(0);
                click();
			}
		}

		if(GameObject.Find("map")){
			if(btn_type == "menu"){
				click();
				Time.timeScale = 1;
				// In a gameplay scene this returns to scene 0; in scene 0 it swaps menus in place
				// through stats.
				if(Application.loadedLevel > 0){
					Instantiate(Resources.Load("loading"));
					Application.LoadLevel(0);
				}else{
					GameObject.Find("stats").SendMessage("UnLoadMenu",5);
					GameObject.Find("stats").SendMessage("LoadMenu",1);
				}
			}	
		}

		if(GameObject.Find("game_over")){
			if(btn_type == "retry"){
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",3);
				Instantiate(Resources.Load("loading"));
				Application.LoadLevel(Application.loadedLevel);
				Time.timeScale = 1;
			}
			if(btn_type == "menu"){
				Time.timeScale = 1;
				Instantiate(Resources.Load("loading"));
				Application.LoadLevel(0);
				click();
			}
		}
	
		if(GameObject.Find("level_up")){
			if(btn_type == "map"){
				GameObject.Find("stats").SendMessage("UnLoadMenu",2);
				Instantiate(Resources.Load("loading"));
				click();
				// Scene 5 wraps to scene 0, and any other scene loads the next index; from scene 3
				// this loads scene 4.
				if(Application.loadedLevel == 5){
        			Application.LoadLevel(0);
				}else{
					Application.LoadLevel(Application.loadedLevel + 1);
				}
			}
			if(btn_type == "menu"){
				Time.timeScale = 1;
				Instantiate(Resources.Load("loading"));
				Application.LoadLevel(0);
				click();
			}
		}

		if(GameObject.Find("main")){
			if(btn_type == "play"){
				click();
				GameObject.Find("stats").SendMessage("UnLoadMenu",1);
				GameObject.Find("stats").SendMessage("LoadMenu",5);
			}
			if(btn_type == "sound"){
				click ();
				// Muting stores 1 and unmuting stores 0, which matches the test in Awake.
				if(isSound == true){
					AudioListener.volume = 0;
					isSound = false;
					guiTexture.texture = pressPlay;
					PlayerPrefs.SetInt("sound",1);
				}else{
					AudioListener.volume = 1;
					PlayerPrefs.SetInt("sound",0);
					isSound = true;
					guiTexture.texture = normalPlay;
				}
			}
		}

		if(btn_type == "zoom"){
			if(GameObject.Find("level_up") || GameObject.Find("game_over") || GameObject.Find("map") || GameObject.Find("pause_menu")){
			}else{
				player.SendMessage("Zoom");
				// i alternates each press: at 0 it adjusts by +1 and plays zoom, and at 1 it
				// adjusts by -1 and plays zoomDelta.
				if(i == 0){
					player.SendMessage("ZoomAdjust",1);
					i = 1;
					AudioSource.PlayClipAtPoint(zoom, GameObject.Find("FPSCamera").transform.position);
				}else{
					player.SendMessage("ZoomAdjust",-1);
					i = 0;
					AudioSource.PlayClipAtPoint(zoomDelta, GameObject.Find("FPSCamera").transform.position);
				}
			}
		}
		
		if(btn_type == "pause"){
            if((GameObject.Find("level_up") || GameObject.Find("pause_menu") || GameObject.Find("game_over")) || GameObject.Find("map")){
            }else{
                click();
                // This freezes time-scaled updates until resume or another menu action sets the
                // scale back to 1.
                Time.timeScale = 0;
				GameObject.Find("stats").SendMessage("LoadMenu",4);
				AdmobAds.ShowInterstitial();

				GunHanddle weapon = GameObject.Find("Player").GetComponentInChildren<GunHanddle>();
				// Pausing drops out of scope view, and the zoom button's i goes back to out.
				if(weapon.CurrentGun.Zooming == true){
					weapon.CurrentGun.Zooming = false;
					GameObject.Find("zoom").GetComponent<btn_control>().i = 0;
				}
            }
        }
	}

	void click(){
		// In scenes without a "Player" object, the click is played at the object named "Camera"
		// instead.
		if(GameObject.Find("Player")){
			AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Player").transform.position);
		}else{
			AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Camera").transform.position);
		}
	}
	
}
