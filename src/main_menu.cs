using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main menu, on the main camera of scene 0.
/// </summary>
public class main_menu : MonoBehaviour {

	public Text coins_text;

	public void coins_increased(){
		coins_text.text = PlayerPrefs.GetInt ("total_coins").ToString ();
	}
}
