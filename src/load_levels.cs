/*
 * Acts as a level-select button whose unlock state comes from PlayerPrefs "level_comp": the button
 * for level n counts as unlocked when n is less than that value. Start seeds the value and picks
 * the locked or unlocked texture. Update ignores touches on locked buttons. A touch that ends over
 * an unlocked button calls load, which maps the texture name to a scene index and checks the
 * unlock again.
 */
using UnityEngine;

public class load_levels : MonoBehaviour {

	public Texture2D unlocked ;
	public Texture2D locked;
	public Texture2D pressed;
	public AudioClip click_sound;
	public int level;
	private string level_name;

	// Use this for initialization
	void Start () {

		// An unset key reads as 0 and is seeded to 2. That unlocks level 1, while level 2 stays
		// locked because 2 < 2 is false.
		if(PlayerPrefs.GetInt("level_comp") == 0){
			PlayerPrefs.SetInt("level_comp",2);
		}

		if(level < PlayerPrefs.GetInt("level_comp")){
			guiTexture.texture = unlocked;
		}else{
			guiTexture.texture = locked;
		}
	}
	

	void Update () {
		if (Input.touchCount > 0) {

			if(level < PlayerPrefs.GetInt("level_comp")){
				foreach (Touch touch in Input.touches) {
					if(touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position)){
						level_name = guiTexture.name;
					}
					if(touch.phase == TouchPhase.Ended && guiTexture.HitTest(touch.position)){
                        level_name = guiTexture.name;
                        load();
					}
				}
			}
		}
	}

    void click_it (){
        AudioSource.PlayClipAtPoint(click_sound, transform.position);
    }

	void load(){
        // The unlock test uses the number from the texture name rather than the level field, so
        // the two must agree. Each match shows the loading prefab, plays the click and unloads the
        // menu through stats before the scene loads.
        if(level_name == "level_1" && 1 < PlayerPrefs.GetInt("level_comp")){
            Instantiate(Resources.Load("loading"));
            click_it();
            GameObject.Find("stats").SendMessage("UnLoadMenu",5);
            Application.LoadLevel(1);
		}else if(level_name == "level_2" && 2 < PlayerPrefs.GetInt("level_comp")){
            Instantiate(Resources.Load("loading"));
            click_it();
            GameObject.Find("stats").SendMessage("UnLoadMenu",5);
            Application.LoadLevel(2);
		}else if(level_name == "level_3" && 3 < PlayerPrefs.GetInt("level_comp")){
            Instantiate(Resources.Load("loading"));
            click_it();
            GameObject.Find("stats").SendMessage("UnLoadMenu",5);
            Application.LoadLevel(3);
		}else if(level_name == "level_4" && 4 < PlayerPrefs.GetInt("level_comp")){
            Instantiate(Resources.Load("loading"));
            click_it();
            GameObject.Find("stats").SendMessage("UnLoadMenu",5);
            Application.LoadLevel(4);
		}else if(level_name == "level_5" && 5 < PlayerPrefs.GetInt("level_comp")){
            Instantiate(Resources.Load("loading"));
            click_it();
            GameObject.Find("stats").SendMessage("UnLoadMenu",5);
            Application.LoadLevel(5);
		}
	}
	
}
