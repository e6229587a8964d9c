/*
 * Tracks a level's remaining targets, decides win or loss, opens menus and records unlocked
 * levels. Start sends reset to later wolves and reads the target count from a tagged GUIText.
 * target lowers that count, and Update starts the win path when it reaches 0, while
 * CheckGameStatus(2) sent from other scripts signals a loss. Level_Status then waits, shows a menu
 * and an ad.
 */
using UnityEngine;
using System.Collections;

public class stats : MonoBehaviour {
	public GUIText Targettxt;
	public int temp;
	public bool isTarget;
	public int currentLevel;
	
	private	GoogleMobileAdsDemoScript AdmobAds;

	public bool checkLevel = false;

	public GameObject[] menues;
	public GameObject[] wolves;

	private int count;

	private void Start() {
		// Scenes 1 to 3 reset wolves from index 1, scene 4 from index 2 and scene 5 from index 3,
		// so wolves below that index are left untouched.
		if(Application.loadedLevel > 0 && Application.loadedLevel < 4){
			for(int i=1; i < wolves.Length; i++){
				wolves[i].SendMessage("reset");
			}
		}else if(Application.loadedLevel == 4){
			for(int i=2; i < wolves.Length; i++){
				wolves[i].SendMessage("reset");
			}
		}else if(Application.loadedLevel == 5){
			for(int i=3; i < wolves.Length; i++){
				wolves[i].SendMessage("reset");
			}
		}
		if(GameObject.FindWithTag("target")){
			Targettxt = GameObject.FindWithTag("target").guiText;
			// int.Parse throws unless the text is a whole number.
			temp = int.Parse(Targettxt.text);
		}
		if(Application.loadedLevel > 0){
			AdmobAds = GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript> ();
			AdmobAds.RequestInterstitial ();
		}
	}

	/// <summary>
	/// status is 1 for a win (menu 2, unlock) and 2 for a loss (menu 3). The ad is requested
	/// first, so the 6 s wait gives it time to load.
	/// </summary>
	IEnumerator Level_Status(int status){
		if (status == 1) {

			if(Application.loadedLevel > 0){
				AdmobAds.RequestInterstitial ();
			}

			yield return new WaitForSeconds(6);
			LoadMenu(2);
			AdmobAds.ShowInterstitial ();

			// Progress moves one step only when level_comp equals currentLevel + 1. Finishing
			// level 2 with level_comp 3 stores 4, while replaying level 1 at that point changes
			// nothing.
			if(currentLevel == 1 && PlayerPrefs.GetInt("level_comp") == 2){
				PlayerPrefs.SetInt("level_comp",3);
			}else if(currentLevel == 2 && PlayerPrefs.GetInt("level_comp") == 3){
				PlayerPrefs.SetInt("level_comp",4);
			}else if(currentLevel == 3 && PlayerPrefs.GetInt("level_comp") == 4){
				PlayerPrefs.SetInt("level_comp",5);
			}else if(currentLevel == 4 && PlayerPrefs.GetInt("level_comp") == 5){
				PlayerPrefs.SetInt("level_comp",6);
			}else if(currentLevel == 5 && PlayerPrefs.GetInt("level_comp") == 6){
				PlayerPrefs.SetInt("level_comp",7);
			}
			GunHanddle gunH =  GameObject.Find("Player").GetComponentInChildren<GunHanddle>();
			if(gunH.CurrentGun.Zooming){
				gunH.CurrentGun.Zooming = false;
			}
		} else if (status == 2) {
			if(Application.loadedLevel > 0){
				AdmobAds.RequestInterstitial ();
			}
			yield return new WaitForSeconds(6);
			LoadMenu(3);
			AdmobAds.ShowInterstitial ();
			GunHanddle gunH =  GameObject.Find("Player").GetComponentInChildren<GunHanddle>();
			if(gunH.CurrentGun.Zooming){
				gunH.CurrentGun.Zooming = false;
			}
		}
	}

	private void Update() {
		// isTarget makes the win start only once, and only in scenes after index 0.
		if (temp == 0 && !isTarget && Application.loadedLevel > 0) {	
			isTarget = true;	
			CheckGameStatus(1);
		}
		if (!checkLevel) {

			// Runs once and takes the first of level_1 to level_4 found in the scene as
			// currentLevel.
			for(int i=1; i < 5; i++){
				if(GameObject.Find("level_"+i)){
					currentLevel = i;
					break;
				}
			}
			checkLevel = true;
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		if (Input.GetKeyDown(KeyCode.Escape)) {
			//for main menu
			if(GameObject.Find("main")){
				Application.Quit();
			}else if (Application.loadedLevel > 0) { //for level
				if(GameObject.Find ("pause_menu") || GameObject.Find ("game_over") || GameObject.Find ("map") || GameObject.Find ("level_up")){
					return;
				}
				// Time is frozen before the pause menu (index 4) opens. The checks above stop a
				// press from opening it over a menu that is already showing.
				Time.timeScale = 0;
				GameObject.Find ("stats").SendMessage ("LoadMenu",4);
			}
		}
	}

	public void target(int hits){
		temp = temp - hits;
		Targettxt.text = temp.ToString();
	}

	public void LoadMenu(int index){
		menues[index].SetActiveRecursively(true);
	}
	public void UnLoadMenu(int index){
		menues[index].SetActiveRecursively(false);
	}

	public void nextWolf(){
		// count starts at 0, so the first call recovers wolves[1]. In scene 5 every call targets
		// wolves[3] instead.
		count = count + 1;
		if(count < wolves.Length){
		if(Application.loadedLevel == 5){
			wolves[3].SendMessage ("recover");
		}else{
		wolves[count].SendMessage ("recover");
			}
		}
	}

	public void CheckGameStatus(int status){
		StartCoroutine(Level_Status(status));
	}

}
