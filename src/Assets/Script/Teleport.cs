/*
 * Operate that moves a player onto the targetplace transform while active, and colours itself and
 * the destination by cubeColor. Start finds and places the pointers, sets its type and applies the
 * first colour; setActive flips state and recolours. On trigger contact it moves the player 0.5
 * above the destination, or back to its previous cube when the partner character is on or heading
 * to the destination cube. Leaving the trigger gives control back.
 */
using UnityEngine;

public class Teleport : Operate {
	
	public Transform targetplace;
	public int cubeColor;

	private enum CubeColor{RED, GREEN, BLUE};

	private Vector3 pos;

	// Use this for initialization
	void Start () {
		findPointer();
		setPointer();
		type = (int)TYPE.TELEPORT;
		OnUpdateCubeColor();
	}
	
	/// <summary>
	/// Inactive shows white on both ends; active maps cubeColor 0, 1 and 2 to red, green and blue,
	/// and any other value leaves the colours as they were.
	/// </summary>
	void OnUpdateCubeColor(){
		if(!m_active){
			renderer.material.color = Color.white;
			targetplace.renderer.material.color = Color.white;
		}else if(targetplace != null){
			switch(cubeColor){
			case (int)CubeColor.RED:
				renderer.material.color = Color.red;
				targetplace.renderer.material.color = Color.red;
				break;
			case (int)CubeColor.GREEN:
				renderer.material.color = Color.green;
				targetplace.renderer.material.color = Color.green;
				break;
			case (int)CubeColor.BLUE:
				renderer.material.color = Color.blue;
				targetplace.renderer.material.color = Color.blue;
				break;
			}
		}
	}

	/// <summary>
	/// Plays the teleport sound if effects are on, takes player control away until OnTriggerExit,
	/// then places the player 0.5 above the destination.
	/// </summary>
	public override void Action(GameObject player){
		if(Camera.main.GetComponent<GameManager>().getEffectOn()){
			Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.tele
			                                       , 1.0f);
		}
		player.gameObject.GetComponent<Character>().isControlable = false;
		 pos = targetplace.position;
		pos.y += 0.5f;
		player.transform.position = pos;
	}

	public override void setActive(){
		m_active = !m_active;
		OnUpdateCubeColor();
	}

	public void OnTriggerEnter(Collider target){
		if(target.gameObject.tag == "Player"){
			Character nextPlayer = target.GetComponent<Character>().nextPlayer.GetComponent<Character>();
			if(m_active){
				// Teleports only when the partner character is neither on nor heading to the
				// destination cube; otherwise the player is sent back.
				if(nextPlayer.nextCube != targetplace.GetComponent<Cube>().getID()
				   && nextPlayer.currentCube != targetplace.GetComponent<Cube>().getID()){
					Action(target.gameObject);
				}
				else{
					Character player = target.GetComponent<Character>();
					player.isControlable = false;
					// Returns the player to the cube at index previousCube in its arr, raised 0.5.
					Vector3 arrpos = player.arr[player.previousCube].transform.position;
					arrpos.y += 0.5f;
					target.transform.position = arrpos;
				}
			}
		}
	}

	/// <summary>
	/// Repeats the enter logic on every frame the player stays inside.
	/// </summary>
	public void OnTriggerStay(Collider target){
		if(target.gameObject.tag == "Player"){
			Character nextPlayer = target.GetComponent<Character>().nextPlayer.GetComponent<Character>();
			if(m_active){
				if(nextPlayer.nextCube != targetplace.GetComponent<Cube>().getID()
				   && nextPlayer.currentCube != targetplace.GetComponent<Cube>().getID()){
					Action(target.gameObject);
				}
				else{
					Character player = target.GetComponent<Character>();
					player.isControlable = false;
					Vector3 arrpos = player.arr[player.previousCube].transform.position;
					arrpos.y += 0.5f;
					target.transform.position = arrpos;
				}
			}
		}
	}

	public void OnTriggerExit(Collider target){
		if(target.tag == "Player"){
			target.gameObject.GetComponent<Character>().isControlable = true;
		}
	}
}
