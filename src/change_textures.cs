/*
 * At start, gives the skinned mesh a random texture unless not_random is set, and records the
 * chosen index on the root's enemy_damage if there is one. change_tex later applies a given index.
 */
using UnityEngine;

public class change_textures : MonoBehaviour {

	public bool not_random;
	public Texture[] textures;
	// Use this for initialization
	void Start () {
		if (not_random) {
						return;
				}
		// The integer Random.Range excludes the upper bound, so any index into textures can come
		// out.
		int texture_index = Random.Range (0, textures.Length);

		SkinnedMeshRenderer smr = gameObject.GetComponent<SkinnedMeshRenderer> ();
		smr.material.mainTexture = textures [texture_index];
		if (transform.root.gameObject.GetComponent<enemy_damage> () != null) {
						transform.root.gameObject.GetComponent<enemy_damage> ().text_no = texture_index;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void change_tex(int no){
		SkinnedMeshRenderer smr = gameObject.GetComponent<SkinnedMeshRenderer> ();
		smr.material.mainTexture = textures [no];
	}
}
