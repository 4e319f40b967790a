using UnityEngine;
using System.Collections;

public class DeadlyTrap : Operate {
	/*=======public int Level========*/
	public int Level;
	/// <summary>
	/// Static, so one spike sound and one arrow sound play at a time across all traps. Start clears
	/// them per scene.
	/// </summary>
	public static bool isSpikePlayingSound = false;
	public static bool isArrowPlayingSound;

	// Use this for initialization
	void Start () {
		isArrowPlayingSound = false;
		isSpikePlayingSound = false;
		//type 0: deadly trap
		type = 0;
		if (ani != null) {
			if (m_active) {
				ani.animation.Play ("active");
			} else {
				ani.animation.Play ("stoped");
			}
		}
		findPointer ();
		setPointer ();
	}

	/*========tigger the deadly trap, it reset the cube id=========*/
	public void reset(){
		Cube.GetComponent<Cube> ().resetCubeID ();
	}
	
	/*========action after tigger the deadly trap=========*/
	public override void Action (GameObject player){

		//=====reset the cube id when player hit the trap========
		reset ();
		player.GetComponent<Character> ().died = true;
	}

	public override void setActive(){
		
		// Toggles state and keeps the animation in step with it.
		m_active = !m_active;

		//=========animation parts=================
		if (ani != null && !m_active)
			ani.animation.Play("stoped");
		if (ani != null && m_active)
			ani.animation.Play("active");
	}

	public void OnTriggerEnter(Collider target){
		//=======if the player hit the active trap, trigger the trap=========
		if (target.gameObject.tag == "Player" && m_active){
			Action(target.gameObject);
		}
	}

	/// <summary>
	/// Stay also fires, so a player already inside when the trap activates still dies.
	/// </summary>
	public void OnTriggerStay(Collider target){
		//=======if the player hit the active trap, trigger the trap=========
		if (target.gameObject.tag == "Player" && m_active){
			Action(target.gameObject);
		}
	}

	void Update(){
		// A coroutine starts every frame. The static flags make all but one exit at once.
		StartCoroutine (aniSound ());
		if(Input.GetKeyUp("space"))
			setActive();
	}

	IEnumerator aniSound(){
		if(ani != null && Camera.main.GetComponent<GameManager>().getEffectOn()){
			if(m_active && ani.name == "SpikeTrap" && !isSpikePlayingSound){	
				isSpikePlayingSound = true;
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.spike,1.0f);
				// The spike sound can repeat only after 46 clip lengths.
				yield return new WaitForSeconds(ani.animation.clip.length*46);
				isSpikePlayingSound = false;
			}else if(m_active && ani.name == "ArrowTrap" && !isArrowPlayingSound){
				isArrowPlayingSound = true;
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.arrow,1.0f);
				yield return new WaitForSeconds(ani.animation.clip.length);
				isArrowPlayingSound = false;
			}
		}
	}
}
