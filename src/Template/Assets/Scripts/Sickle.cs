/*
 * A blade hazard that becomes active in Start and plays its "active" animation when ani is set. A
 * Player entering or staying in its trigger has its first cube's ids reset and is marked died.
 * Update starts a sound coroutine every frame, but the static flag lets only one sickle sound play
 * per half clip length.
 */
using UnityEngine;
using System.Collections;

public class Sickle : Operate {
	public int Level;
	public static bool isSicklePlayingSound = false;

	// Use this for initialization
	void Start () {
		// Resetting the static flag in Start keeps a value left over from an earlier scene from
		// muting every sickle.
		isSicklePlayingSound = false;
		type = (int)TYPE.SICKLE;
		m_active = true;
		if(ani != null){
			if(m_active){
				ani.animation.Play("active");
			}
		}
	}

	public void reset(GameObject p){
		p.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
	}

	public override void Action(GameObject player){
		Debug.Log ("sickle hit");
		Debug.Log ("byebye");

		reset(player);
		player.GetComponent<Character>().died = true;
	}

	public void OnTriggerEnter(Collider target){
		if(target.gameObject.tag == "Player")
		{
			if(m_active){
				Action(target.gameObject);
			}
		}
	}

	public void OnTriggerStay(Collider target){
		if(target.gameObject.tag == "Player")
		{
			if(m_active){
				Action(target.gameObject);
			}
		}
	}

	void Update(){
		StartCoroutine(sound());
	}

	IEnumerator sound(){
			if(ani != null && Camera.main.GetComponent<GameManager>().getEffectOn() && !isSicklePlayingSound){	
			    isSicklePlayingSound = true;
		Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.sickle, 1f);		
				// Holds the flag for the clip length divided by 2.05, so a 2 s clip gives about
				// 0.98 s, or roughly two plays per cycle.
				yield return new WaitForSeconds(ani.animation.clip.length/2.05f);
				isSicklePlayingSound = false;
			}
	}
}
