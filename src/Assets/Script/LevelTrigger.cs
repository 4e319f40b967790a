using UnityEngine;

//attach on trigger

public class LevelTrigger : MonoBehaviour {
	public Switch Lev;
	public bool onIt;
	public Vector3 Gpos;
	public Texture on,off,outOfPower;
	public GUITexture actSwi;
	private bool isTouchingButton,isKeyDown;

	// Use this for initialization
	void Start () {
		// The button is sized from the screen height alone. For example, a height of 720 gives
		// 180x120.
		actSwi.pixelInset = new Rect (0,0,Screen.height/4,Screen.height/6);
		actSwi.enabled = false;
	}
	/// <summary>
	/// Clicks are latched only while the button is shown. The flags stay set until OnTriggerStay
	/// consumes them.
	/// </summary>
	void Update(){
		if(actSwi.enabled){
			if(!isTouchingButton)
				foreach(var t in Input.touches)
				{
					if(t.phase == TouchPhase.Ended)
						if(actSwi.HitTest(t.position)){
							isTouchingButton = true;
							break;
						}
				}//end
			if(!isKeyDown)
				if(Input.GetKeyUp ("z")){
					isKeyDown = true;
					Debug.Log("pressed");
				}
		}
	}
	

	public void OnTriggerStay(Collider target) {
		//when touch player
		if (target.gameObject.tag == "Player"){
			//to popup the button
			if(!onIt)
				onIt=true;
			// Only the collider named "male 1" gets the male pointer. Every other player gets the
			// female pointer.
			if(target.name == "male 1")
				Lev.pointerSetMale();
			else
				Lev.pointerSetFemale();
			Lev.pointerAct();
			//display icon state
			UpdateIcon();
			//Action in pc 
			if(isKeyDown )
			{
				// The flag is cleared even when there is no power, so a press made without power
				// is dropped rather than queued.
				if(Lev.controlable){
					Debug.Log("works");
					//run action
					Lev.Action();
					//let them look at the object
					target.gameObject.transform.LookAt(gameObject.transform);
					// Only yaw is kept after LookAt, so the player turns to face the trigger
					// without tilting toward its height.
					target.gameObject.transform.localRotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y,0);
					target.animation.CrossFade("Defense");					
				}
				//disable
				isKeyDown = false;
			}//End
			//Action in mobile
			if(isTouchingButton)
			{
				
				// The mobile path runs the LevelSwitch found under the parent, not Lev.Action() as
				// the keyboard path does.
				if(Lev.controlable){
					//run switch action
					transform.parent.GetComponentInChildren<LevelSwitch>().Action();
					//Let player look at the button
					target.gameObject.transform.LookAt(gameObject.transform);
					target.gameObject.transform.localRotation = Quaternion.Euler(0, target.transform.rotation.eulerAngles.y,0);
					target.animation.CrossFade("Defense");
					//end
				}
				//disable touching 
				isTouchingButton = false;
			}//End
		}//Player
	}//End OntriggerStay

	void UpdateIcon(){
		if(actSwi!=null)
		{
		if(Lev.controlable)//if there is power
		{
			if(Lev.isActive())//if switch get ON by other
			{
				if(actSwi.texture != on)
					actSwi.texture= on;
			}
			else{
				if(actSwi.texture != off)
					actSwi.texture= off;
			}
		}else{
			if(actSwi.texture != outOfPower)
				actSwi.texture = outOfPower;
		}
		}
	}

	public void OnTriggerEnter(Collider target){
		actSwi.transform.position = new Vector3 (actSwi.transform.position.x,actSwi.transform.position.y,0);
		if (target.gameObject.tag == "Player"){
			Lev.pointerAct();
		}
	}

	/// <summary>
	/// This takes no collider, so any collider leaving the trigger hides the pointer and clears
	/// onIt.
	/// </summary>
	public void OnTriggerExit() {
		Lev.pointerInAct();
		onIt = false;
		
	}
	public void OnGUI() {
		Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
		// Clamp the button so it stays on screen. Both limits use width/12 with integer division.
		// For example, at 1280x720, x is capped at 1174 and y at 614.
		if (screenPos.x > Screen.width-Screen.width/12)
		{ 
			screenPos.x = Screen.width-Screen.width/12;}
		if (screenPos.y > Screen.height-Screen.width/12) 
		{ 
			screenPos.y = Screen.height-Screen.width/12; } 
		// Divide to get 0..1 viewport coordinates, which is what the GUITexture position expects.
		Gpos.x = screenPos.x/Screen.width;
		Gpos.y = screenPos.y/Screen.height; 
		Gpos.z = 0;
		if(onIt && !Camera.main.GetComponent<GameManager>().returnPause ())
		{
			actSwi.transform.position =Gpos;
			actSwi.enabled = true;
		}
		else
		{
			actSwi.enabled = false;
		}
	}

}
