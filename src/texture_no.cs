using UnityEngine;

public class texture_no : MonoBehaviour {
	public GameObject obj;
	// Use this for initialization
	void Start () {
	
	}

	 public 	 void texture_is(int no){
		// obj must handle change_tex, or SendMessage logs an error.
		obj.SendMessage("change_tex",no);
	}
	
}
