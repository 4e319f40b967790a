using UnityEngine;

public class Empty : MonoBehaviour {
	public GUITexture back;
	public int menuLevel;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		// Space, or lifting a touch on back, loads menuLevel.
		if (Input.GetKeyUp ("space"))
			Application.LoadLevel (menuLevel);

		foreach(Touch touch in Input.touches){

			//=========If touches the back button, return to level selector menu ===============
			if(touch.phase == TouchPhase.Ended){
				if(back != null && back.enabled && back.HitTest(touch.position))
					Application.LoadLevel(menuLevel);
			}

		}
	}
}
