/*
 * Sets up the result screen. Start sizes the stars and buttons as squares one sixth of the screen
 * height, reads the elapsed time and fail flag from GameManager, turns the time into 0–3 stars
 * through rate and lights that many stars. Update reacts to released touches: next advances the
 * level, retry reloads it and menu loads menuLevel. Each of these clears the fail flag first.
 */
using UnityEngine;

public class Result : MonoBehaviour {	
	
	public int stars;

	public float time;

	public float A, B, C;

	public GUITexture star1;
	public GUITexture star2;
	public GUITexture star3;
	public GUITexture Rnext;
	public GUITexture Rmenu;
	public GUITexture Rretry;
	public Texture starT, starF;
	
	// Use this for initialization
	void Start () {
		// Integer division: a height of 1080 gives an inset of -90, -90, 180, 180.
		star1.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);
		star2.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);
		star3.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);
		Rnext.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);
		Rmenu.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);
		Rretry.pixelInset = new Rect(-Screen.height/12, -Screen.height/12, Screen.height/6, Screen.height/6);

		star1.texture = starF;
		star2.texture = starF;
		star3.texture = starF;
		stars = 0;
		time = Camera.main.GetComponent<GameManager>().getTime();
		// After a failure, next is hidden, so only retry and menu respond.
		if(Camera.main.GetComponent<GameManager>().getFail()){
			Rnext.enabled = false;	
		}
		stars = rate(time, A, B, C);
		if(stars >= 1){
			star1.texture = starT;
		}
		if(stars >= 2){
			star2.texture = starT;
		}
		if(stars == 3){
			star3.texture = starT;
		}
	}

	//one star under each of the thresholds C, B, A
	public static int rate(float time, float A, float B, float C){
		// Lower times are better, with A < B < C. With A=30, B=60 and C=90, a time of 45 beats C
		// and B but not A, giving 2 stars, and 95 gives 0. A time exactly equal to a threshold
		// does not earn that star.
		int stars = 0;
		if(time > C){
			stars = 0;	
		}
		if(time < C){
			stars ++;	
		}
		if(time < B){
			stars ++;	
		}
		if(time < A){
			stars ++;	
		}
		return stars;
	}
	
	// Update is called once per frame
	void Update () {
		foreach (Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Ended){
				if(Rnext.enabled){
					if(Rnext.HitTest(touch.position) == true){
						Camera.main.GetComponent<GameManager>().levelChange();
						Camera.main.GetComponent<GameManager>().resetFail();
						// nowLevel is read after levelChange, so this loads the new level's scene,
						// two build slots past its number.
						Application.LoadLevel(Camera.main.GetComponent<GameManager>().nowLevel() + 2);
					}	
				}
				if(Rretry.enabled){
					if(Rretry.HitTest(touch.position) == true){
						Camera.main.GetComponent<GameManager>().resetFail();
						Application.LoadLevel(Camera.main.GetComponent<GameManager>().nowLevel() + 2);
					}	
				}
				if(Rmenu.HitTest(touch.position) == true){
					Camera.main.GetComponent<GameManager>().resetFail();
					Application.LoadLevel(Camera.main.GetComponent<GameManager>().menuLevel);
				}
			}
		}
	}
}
