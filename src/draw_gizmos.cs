/*
 * Draws a coloured sphere gizmo of radius size at this object in the editor.
 */
using UnityEngine;

public class draw_gizmos : MonoBehaviour {

	public float size = 1f;

	public Color color = Color.white;
	void OnDrawGizmos(){
		Gizmos.color = color;
		Gizmos.DrawSphere(transform.position,size);
	}
}
