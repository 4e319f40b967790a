using UnityEngine;

public class menu : MonoBehaviour {
	
	public GUITexture start;
	public GUITexture quit;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Touch t in Input.touches){
			if (t.phase == TouchPhase.Ended){
				// Start loads scene 1. Quit has no effect when run inside the editor.
				if(start.HitTest(t.position)){
					Application.LoadLevel(1);
				}
				if(quit.HitTest(t.position)){
					Application.Quit();
				}
			}
		}
	}
}
