/*
 * Keeps the coin total and an ads flag in PlayerPrefs. Awake makes sure ads_bought exists (default
 * 0) and sets the static should_show_ads to true unless ads_bought is 1. set_coins_value adds to
 * total_coins and tells a listener chosen by the last loaded scene index.
 */
using UnityEngine;

public class purchase_succeeded : MonoBehaviour {
	public static bool should_show_ads;
	/// <summary>
	/// Stays 0 until a level load is reported, so before that the coin message goes to the main
	/// camera.
	/// </summary>
	int scene_no;

	void OnLevelWasLoaded(int level){
		scene_no = level;
	}

	void Awake(){
		// Seeding comes first so that the check below reads a key that exists.
		set_ads_playerprefs ();
		check_should_show_ads ();
	}
	void Start () {
	}



	public void ads_purchased_CB(){
	}


	public void coins1PurchaseSuccessCb(){
	}


	public void coins2PurchaseSuccessCb(){
	}

	public void coins3PurchaseSuccessCb(){
	}

	public void coins4PurchaseSuccessCb(){
	}


	public void set_coins_value(int value){
		int ist_coins = PlayerPrefs.GetInt ("total_coins");
		// The value is added, so a negative value lowers the total.
		ist_coins = ist_coins + value;
		PlayerPrefs.SetInt ("total_coins", ist_coins);
		// Scene 0 tells the main camera and scene 1 tells the ingamegui-tagged object. Any other
		// index only saves the coins.
		switch(scene_no){
		case 0:
			if(Camera.main!=null){
				Camera.main.SendMessage("coins_increased");
			}else{
				print("Camera not found");
			}
			break;
		case 1:

			if(GameObject.FindGameObjectWithTag("ingamegui")!=null){
				GameObject gui_obj = GameObject.FindGameObjectWithTag("ingamegui");
				gui_obj.SendMessage("coins_increased");
			}
			break;
		}
	}

	public void set_ads_playerprefs(){
		if (!PlayerPrefs.HasKey ("ads_bought")) {
			PlayerPrefs.SetInt ("ads_bought", 0);
				}
	}

	public void check_should_show_ads(){
		if (PlayerPrefs.GetInt ("ads_bought") == 1) {
			should_show_ads=false;
				} else {
			should_show_ads= true;
				}
	}
	
}
