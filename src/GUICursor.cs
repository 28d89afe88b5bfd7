using UnityEngine;

/// <summary>
/// Draws the crosshair at the screen centre, or the action cursor while something can be used.
/// </summary>
public class GUICursor : MonoBehaviour {
	
	private Init initObj;
	
	void Start () {
		initObj = GetComponent<Init>();
	}
	
	void OnGUI () {
		Texture cursor = initObj.cursors[Init.showActionCursor ? Init.cursor : 0];
		GUI.depth = -5;
		GUI.DrawTexture(new Rect((Screen.width - cursor.width)/2, (Screen.height - cursor.height)/2, cursor.width, cursor.height), cursor);
	}
}
