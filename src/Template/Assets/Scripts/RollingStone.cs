/*
 * Rolls a stone across the objects tagged "Cube", going from cube to cube in one fixed direction.
 * FixedUpdate rebuilds arr sorted by Cube id, so the neighbour ids from getNorth/East/South/West
 * index directly into it. Update starts the rolling sound, lerps toward the next cube, chooses the
 * next neighbour once arrived and spins the child mesh. Trigger contact updates the current cube
 * and remembers a switch. Hitting a player or gate destroys the stone with a particle effect, and
 * checkNext does the same at a grid edge.
 */
using UnityEngine;

public class RollingStone : MonoBehaviour {
	public static bool bigbang;

	public int direction;
	public GameObject pb;
	public GameObject[] arr;

	public int currentCube = 1;
	public int nextCube = 1;
	public float rollingSpeed = 2000f;
	public float speed = 0.15f;
	float journeyLength;
	Transform stone;
	public int nextLevel;

	/// <summary>
	/// Static and shared by every stone: only one starts the audio until a stone is destroyed and
	/// clears it.
	/// </summary>
	protected static bool isPlayingSound = false;

	public void setSpeed(float m_speed, int dir, int m_id){
		speed = m_speed;
		direction = dir;
		// Current and next are both set to the spawn cube, so the stone starts at rest and
		// ControlInput picks its first neighbour.
		nextCube = currentCube = m_id;
	}
	
	void Start(){

		nextCube = currentCube;

		stone = transform.FindChild("Stone");
		// Directions 0–3 give yaws of 0, 90, 180 and 270; matching the checks below, 0 is north, 1
		// east, 2 south and 3 west.
		transform.rotation = Quaternion.Euler(0, direction==1?90:direction==2?180:direction==3?270:0, 0);
	}
	
	public void resetBreak(){
		bigbang = false;
	}
	void FixedUpdate(){
		arr = GameObject.FindGameObjectsWithTag("Cube");
		// Sorting makes array index equal Cube id, which holds only when ids run 0..n-1 without
		// gaps.
		System.Array.Sort(arr, (a, b) => a.GetComponent<Cube>().id.CompareTo(b.GetComponent<Cube>().id));
		// Measured from the current position, so this distance shrinks as the stone approaches.
		journeyLength = Vector3.Distance(transform.position, arr[nextCube].transform.position);
	}
	void Update () {
		if(Camera.main.GetComponent<GameManager>().getEffectOn() && !isPlayingSound){
			audio.Play();
			isPlayingSound = true;
		}
        PlayerMovement();
        ControlInput();
		stone.Rotate(Vector3.right, speed * rollingSpeed *  Time.deltaTime);
	}

    private void PlayerMovement()
    {
		
		float distCovered = speed;
		// With speed 0.15 and 3 units left, the fraction is 0.05, so the stone moves 5% of the gap
		// this frame. Under 0.15 units left the fraction exceeds 1 and Lerp clamps, snapping to
		// the target, and y is kept unchanged.
		float fracJourney = distCovered / journeyLength;
		if(arr.Length > 0){
			transform.position = Vector3.Lerp(transform.position, new Vector3(arr[nextCube].transform.position.x, transform.position.y, arr[nextCube].transform.position.z), fracJourney);
		}
    }


	
    private void ControlInput()
    {
			// A neighbour is chosen only once the stone has arrived (OnTriggerEnter on a Cube sets
			// current equal to next). -1 means no neighbour, and a neighbour whose renderer is
			// disabled is skipped.
			if(arr.Length > 0){
				if(direction == 1 &&　currentCube == nextCube){
					if(arr[currentCube].GetComponent<Cube>().getEast() != -1 && arr[arr[currentCube].GetComponent<Cube>().getEast()].renderer.enabled)
						nextCube = arr[arr[currentCube].GetComponent<Cube>().getEast()].GetComponent<Cube>().getID();
					// A disabled neighbour leaves the stone waiting in place, while a missing one
					// (-1) makes checkNext destroy it.
					checkNext();
				}
				if(direction == 0 &&　currentCube == nextCube){
					if(arr[currentCube].GetComponent<Cube>().getNorth() != -1 　&& arr[arr[currentCube].GetComponent<Cube>().getNorth()].renderer.enabled){
						nextCube = arr[arr[currentCube].GetComponent<Cube>().getNorth()].GetComponent<Cube>().getID();
					}
					checkNext();
				}
				if(direction == 3 &&　currentCube == nextCube){
					if(arr[currentCube].GetComponent<Cube>().getWest() != -1 　&& arr[arr[currentCube].GetComponent<Cube>().getWest()].renderer.enabled){
						nextCube = arr[arr[currentCube].GetComponent<Cube>().getWest()].GetComponent<Cube>().getID();
					}
					checkNext();
				}
				if(direction == 2 &&　currentCube == nextCube){
					if(arr[currentCube].GetComponent<Cube>().getSouth() != -1 　&& arr[arr[currentCube].GetComponent<Cube>().getSouth()].renderer.enabled){
						nextCube = arr[arr[currentCube].GetComponent<Cube>().getSouth()].GetComponent<Cube>().getID();
					}
					checkNext();
				}


			}
	}

	void OnTriggerEnter(Collider target){
		if(target != null && target.tag == "Switch"){
			// Remembered so that an edge break in checkNext can call forCom on this pBoard when
			// its com flag is set.
			pb = target.gameObject;
		}
		if(target != null && target.gameObject.tag == "Cube") {
			currentCube = target.GetComponent<Cube>().getID();
			nextCube = currentCube;
		}
		if(target.gameObject.tag == "Player"){
			// On hitting a player, the first cube's ids are reset and the Character is marked
			// died; the stone is then replaced by a PSStone effect that lasts one second.
			arr[0].GetComponent<Cube>().resetCubeID();
			target.gameObject.GetComponent<Character>().died = true;
		
			GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;
			// Cleared before Destroy so the next stone can start the rolling sound again.
			isPlayingSound = false;
			if(Camera.main.GetComponent<GameManager>().getEffectOn()){
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
			}
			Destroy(gameObject);
			Destroy(explode, 1f);
		}
		if(target.gameObject.tag == "Operate"){
			// Only Operate objects carrying a Gate component stop the stone; others are passed
			// through.
			if(target.gameObject.GetComponent<Gate>()){
				GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;
				isPlayingSound = false;
				if(Camera.main.GetComponent<GameManager>().getEffectOn()){
					Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
				}
				Destroy(gameObject);
				Destroy(explode, 1f);
			}
		}
	}

	void checkNext(){

		// Each branch fires when the stone rests on a cube with no neighbour (-1) in its
		// direction, triggering the pBoard, the sound and the destruction.
		if(direction == 0 && currentCube == nextCube && arr[currentCube].GetComponent<Cube>().getNorth() == -1){
			GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;

			if(pb != null && pb.GetComponent<pBoard>() != null && pb.GetComponent<pBoard>().com){
				pb.GetComponent<pBoard>().forCom();
			}
			isPlayingSound = false;
			if(Camera.main.GetComponent<GameManager>().getEffectOn()){
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
			}
			Destroy(gameObject);
			Destroy(explode, 1f);
		}
		if(direction == 1 &&　currentCube == nextCube && arr[currentCube].GetComponent<Cube>().getEast() == -1){
			GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;
			if(pb != null && pb.GetComponent<pBoard>() != null && pb.GetComponent<pBoard>().com){
				pb.GetComponent<pBoard>().forCom();
			}
			isPlayingSound = false;
			if(Camera.main.GetComponent<GameManager>().getEffectOn()){
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
			}
			Destroy(gameObject);
			Destroy(explode, 1f);
		}
		if(direction == 2 &&　currentCube == nextCube && arr[currentCube].GetComponent<Cube>().getSouth() == -1){
			GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;
			if(pb != null && pb.GetComponent<pBoard>() != null && pb.GetComponent<pBoard>().com){
				pb.GetComponent<pBoard>().forCom();
			}
			isPlayingSound = false;
			if(Camera.main.GetComponent<GameManager>().getEffectOn()){
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
			}
			Destroy(gameObject);
			Destroy(explode, 1f);
		}
		if(direction == 3 &&　currentCube == nextCube && arr[currentCube].GetComponent<Cube>().getWest() == -1){
			GameObject explode = Instantiate (Resources.Load ("PSStone"),transform.position,Quaternion.identity)as GameObject;
			if(pb != null && pb.GetComponent<pBoard>() != null && pb.GetComponent<pBoard>().com){
				pb.GetComponent<pBoard>().forCom();
			}
			isPlayingSound = false;
			if(Camera.main.GetComponent<GameManager>().getEffectOn()){
				Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.rollingstone, 0.4f);
			}
			Destroy(gameObject);
			Destroy(explode, 1f);
		}

	}
}
