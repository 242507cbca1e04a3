/*
 * Sets the object's tag from tag_to_assign_string in Awake, OnEnable and Start when assign_tag is
 * on. At Start it also hides the MeshRenderer when remove_mesh is on and a renderer exists.
 */
using UnityEngine;

public class make_my_tag_auto : MonoBehaviour {

	public bool remove_mesh;
	public bool assign_tag;
	public string tag_to_assign_string;
	void OnEnable(){
		if (assign_tag) {
						this.gameObject.tag = tag_to_assign_string;
				}
	}
	void Awake(){
		if (assign_tag) {
						this.gameObject.tag = tag_to_assign_string;
				}
	}
	void Start () {
				if (assign_tag) {
						this.gameObject.tag = tag_to_assign_string;
				}
				if ((remove_mesh) && (gameObject.GetComponent<MeshRenderer> () != null)) {
						gameObject.GetComponent<MeshRenderer> ().enabled = false;
				}
		}
	
}
