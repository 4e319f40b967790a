/*
 * Spawns a "Stone" prefab half a unit above itself, passing its speed, direction and the id of the
 * cube it stands on, which OnTriggerStay keeps current. Each time the trap becomes active it
 * spawns one stone.
 */
using UnityEngine;

public class RollingStoneTrap : Operate {
	public int dir;
	public int CID;
	public float speed = 0.15f;

	// Use this for initialization
	void Start () {
		type = (int)TYPE.ROLLINGSTONETRAP;
		findPointer();
		setPointer();
		if(m_active){
			Action();
		}
	}

	public override void setActive(){
		// Toggles the state, so only an off-to-on switch spawns a stone.
		m_active = !m_active;
		if(m_active){
			Action();	
		}

	}

	public override void Action(){
		Vector3 spawnPos =transform.position;
		spawnPos.y = transform.position.y + 0.5f;
		GameObject stone = Instantiate (Resources.Load ("Stone"),spawnPos,Quaternion.identity)as GameObject;
		stone.GetComponent<RollingStone>().setSpeed(speed, dir, CID);
	}

	void OnTriggerStay(Collider other){
		if(other.gameObject.tag == "Cube"){
			CID = other.GetComponent<Cube>().getID();			
		}
	}
}
