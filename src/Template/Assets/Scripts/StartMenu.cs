/*
 * Sizes the play and option buttons from the larger screen side and loads scene 1 when a touch
 * ends on play.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {

	public GUITexture play;
	public GUITexture option;

	// Use this for initialization
	void Start () {
		float max = 0;
		if (Screen.width < Screen.height) {
			max = Screen.height;	
		} else {
			max = Screen.width;
		}
		// play is centered, max/7.5 wide and max/10 tall; a 1920 side gives 256 by 192 px.
		play.pixelInset = new Rect(-max/15f, -max/20f, max/7.5f, max/10f);
		option.pixelInset = new Rect(-max/10f, -max/20f, max/5f, max/10f);

	}

	// Update is called once per frame
	void Update () {
		foreach (Touch t in Input.touches) {
			if (t.phase == TouchPhase.Ended) {
				if(play != null && play.HitTest(t.position) == true){
					Application.LoadLevel(1);
				}
			}
		}
	}
}
