/*
 * Moves a player piece across a grid of cube tiles, one neighbouring cube at a time, from touch
 * buttons or arrow keys. Awake gathers every Cube-tagged object, and Start sorts them by id so
 * that arr[id] is the cube with that id. The trigger callback sets currentCube when the piece
 * enters a cube, input picks nextCube from that cube's neighbour links, and LateUpdate slides the
 * piece toward nextCube each frame. New input is taken only while currentCube equals nextCube, and
 * nothing runs until Cube reports that all ids are assigned.
 */
using UnityEngine;

public class Character : MonoBehaviour {

	public enum face{EAST, SOUTH, WEST, NORTH}
	public int dir; //================= 0:east(→) 1:south(↓) 2:west(←) 3:north(↑)
	private float journeyLength;  //============the distance between the current cube and next cube
	/// <summary>
	/// -1 means not on any cube yet; LateUpdate withholds control while it stays -1.
	/// </summary>
	public int currentCube = -1;  //================ current cube’s ID
	/// <summary>
	/// Equals currentCube when at rest; a move sets it to a neighbour's id, which locks out further
	/// input until that cube's trigger fires.
	/// </summary>
	public int nextCube = -1;  //======================= cube’s ID player will go next
	public int previousCube = -1;
	public bool isControlable = true;
	public bool needReset = true;
	/// <summary>
	/// Every Cube-tagged object, filled in Awake and sorted by id in Start, so it can be indexed by
	/// cube id.
	/// </summary>
	public GameObject[] arr;
	/// <summary>
	/// Set by checkGate: true only when the ray ahead hits a Gate whose m_active is set.
	/// </summary>
	public bool hitGate = false;
	public float speed = 0.15f;
	public GameObject nextPlayer;
	public bool died = false;
	public GUITexture upBtn;
	public GUITexture rightBtn;
	public GUITexture downBtn;
	public GUITexture leftBtn;
	/// <summary>
	/// Idle animation step, cycling 0, 1, 2, 0 in PlayerMovement.
	/// </summary>
	public int aniSwap = 0;
	public bool checkID = false;

	// Use this for initialization
	void Start () {
		//=============GUITexture==========
		upBtn = GameObject.Find("Basic/contol/up").GetComponent<GUITexture>();
		rightBtn = GameObject.Find("Basic/contol/right").GetComponent<GUITexture>();
		downBtn = GameObject.Find("Basic/contol/down").GetComponent<GUITexture>();
		leftBtn = GameObject.Find("Basic/contol/left").GetComponent<GUITexture>();
				
		//============Set the next player===========
		if(gameObject.name == "male 1"){
			nextPlayer = GameObject.Find("female 1");
		}else{
			// Any piece not named male 1 takes male 1 as its partner.
			nextPlayer = GameObject.Find("male 1");
		}

		//============Set the current cube is which option=========
		getDir ();

		// Each button becomes a square one sixth of the screen height, e.g. 120 px on a 720 px
		// tall screen.
		upBtn.pixelInset = new Rect(0,0,(Screen.height/6),(Screen.height/6));
		rightBtn.pixelInset = new Rect(0,0,(Screen.height/6),(Screen.height/6));
		downBtn.pixelInset = new Rect(0,0,(Screen.height/6),(Screen.height/6));
		leftBtn.pixelInset = new Rect(0,0,(Screen.height/6),(Screen.height/6));

		// Keeps the two equal so no move is pending when the piece starts.
		nextCube = currentCube;

		//============Order the cubes by their ID, which indexes them=========
		System.Array.Sort(arr, (a, b) => a.GetComponent<Cube>().id.CompareTo(b.GetComponent<Cube>().id));

		// resetCubeID zeroes Cube's shared static counter, so calling it on any one cube is
		// enough.
		if (arr [0] != null)
			arr [0].GetComponent<Cube> ().resetCubeID ();
	}

	/// <summary>
	/// Maps the starting yaw to a face code by exact float comparison: 0 gives NORTH, 270 WEST, 180
	/// SOUTH, and any other angle, such as 90 or 89.9, EAST.
	/// </summary>
	void getDir(){

		//============move from north to south================
		if (gameObject.transform.localEulerAngles.y == 0)
			dir = (int)face.NORTH;

		//============move from south to north================
		else if(gameObject.transform.localEulerAngles.y == 270)
			dir = (int)face.WEST;

		//============move from west to east================
		else if(gameObject.transform.localEulerAngles.y == 180)
			dir = (int)face.SOUTH;

		//==========move from east to west===============
		else
			dir = (int)face.EAST;
	}

	void Awake(){
		// Filled in Awake so the array exists before Start sorts it.
		arr = GameObject.FindGameObjectsWithTag ("Cube");
	}

	void LateUpdate() {
		// Until the last id is handed out, arr indices and neighbour ids can't be relied on.
		if (!Cube.isAllCubeIdentityAssigned)
			return;
		// Measured in 3D, including any height difference, while PlayerMovement moves only
		// horizontally.
		if (nextCube != -1)
			journeyLength = Vector3.Distance(transform.position, arr[nextCube].transform.position);

		if(needReset){
			// Checks that every id is below the cube count: with 10 cubes, ids 0 to 9 clear
			// needReset, while an id of 10 zeroes Cube's counter and stops the scan with needReset
			// still true, so the check repeats next frame.
			for(int i = 0; i < arr.Length; i++){
				if(arr[i].GetComponent<Cube>().id < arr.Length){
					needReset = false;
				}else{
					arr[0].GetComponent<Cube>().resetCubeID();
					needReset = true;
					break;
				}
			}
		}

		// Refreshes hitGate every frame for the current facing.
		checkGate ();

		//======determine the character is controlable or not================
		if (isControlable && !Camera.main.GetComponent<GameManager>().returnPause() && currentCube != -1){
			PlayerMovement();
			ControlInput();
		}

		// While the pieces have met, the Victory crossfade is restarted every frame.
		if(Camera.main.GetComponent<GameManager>().meet){
			ending();
		}
	}

	//==========check whether the gate is close or open==================
	void checkGate(){
		// Starts half a unit ahead of the piece and half a unit up and points straight up, so it
		// detects what sits above the tile in front.
		Ray ray = new Ray(transform.position + transform.forward/2 + new Vector3(0,0.5f,0), new Vector3(0,1,0));
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)){
			// Only the first collider hit matters; anything else, or nothing, leaves hitGate
			// false.
			if(hit.collider.gameObject.GetComponent<Gate>() != null){
				if(hit.collider.gameObject.GetComponent<Gate>().m_active)
					hitGate = true;
				else
					hitGate = false;
			}else{
				hitGate = false;
			}
		}else{
			hitGate = false;
		}
	}

	//==========Determine the current cube which player is in=================
	void OnTriggerEnter(Collider other){
		if (!Cube.isAllCubeIdentityAssigned)
			return;

		//===============If player hit the cube==================
		if (other != null && other.gameObject.tag == "Cube") {
			// The entered cube becomes both current and target, ending any move and unlocking
			// input.
			currentCube = other.GetComponent<Cube> ().getID ();
			nextCube = currentCube;
		}
		//===========If player hit the deadly trap=================
		if (other.gameObject.tag == "Deadly") {
			// Zeroes Cube's shared counter and marks the piece dead; Destroy on a Collider removes
			// only that component, not its GameObject.
			arr [0].GetComponent<Cube> ().resetCubeID ();
			died = true;
			Destroy (other);
		}
	}

	public void ending(){
		animation.CrossFade ("Victory");
	}

	//==============The actual case of movement================
	void PlayerMovement (){

		// Animations stop changing once died is set, but the slide toward nextCube below still
		// runs.
		if (!died) {
			//========Player actual movement animation exchanging condition========
			//========Normal movement animation========
			if (currentCube == nextCube && animation.IsPlaying ("Standing") && aniSwap == 0) {
				animation.CrossFadeQueued ("Standing");
				animation.CrossFadeQueued ("Standing");
				animation.CrossFadeQueued ("Idle");
				aniSwap++;
			} else if (currentCube == nextCube && animation.IsPlaying ("Idle") && aniSwap == 1) {
				animation.CrossFadeQueued ("Standing");
				animation.CrossFadeQueued ("Standing");
				animation.CrossFadeQueued ("Standing");
				animation.CrossFadeQueued ("Standby");
				aniSwap++;
			} else if (currentCube == nextCube && animation.IsPlaying ("Standby") && aniSwap == 2) {
				animation.CrossFadeQueued ("Standing");
				aniSwap = 0;
			}

			//========If hit the wall animation========
			else if (currentCube == nextCube && animation.IsPlaying ("Run")) {
				// Run still playing after the piece has caught up with nextCube means the move is
				// over, so return to Standing and restart the cycle.
				animation.CrossFade ("Standing");
				aniSwap = 0;
			}

			//========First standing animation========
			else if (!animation.isPlaying) {
				// With nothing playing, as on the first frame, start Standing.
				animation.CrossFade ("Standing");
				aniSwap = 0;
			}
		}

		float distCovered = speed;
		// A Lerp fraction of speed / journeyLength covers about speed units per frame: with 0.6
		// units left, t is 0.25 and the step is 0.15. When less than speed remains, or the
		// distance is zero, t reaches or passes 1 and Vector3.Lerp clamps it, landing on the cube
		// at the piece's own height.
		float fracJourney = distCovered / journeyLength;

		transform.position = Vector3.Lerp(transform.position, new Vector3(arr[nextCube].transform.position.x, transform.position.y, arr[nextCube].transform.position.z), fracJourney);
	}

	//============main control input================
	void ControlInput () {
	
		foreach (Touch touch in Input.touches) {
		
			// Only Stationary touches count, so a finger held still on a button keeps issuing
			// moves whenever the piece is at rest.
			if(touch.phase == TouchPhase.Stationary){
			
	//=============character go up===============
				if (!Camera.main.GetComponent<GameManager>().returnPause() && upBtn.enabled && upBtn.HitTest(touch.position) && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {

					// Rotate before checkGate, which casts from transform.forward and must see the
					// new facing.
					transform.rotation = Quaternion.Euler (0, 0, 0);
					dir = (int)face.NORTH;
					checkGate ();

					// A move needs no active gate ahead, a neighbour link other than -1, and a
					// visible neighbour, so a hidden cube blocks the way; a blocked press still
					// turns the piece.
					if (!hitGate && arr[currentCube].GetComponent<Cube> ().getNorth () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getNorth ()].renderer.enabled) {
						// The neighbour id indexes arr directly, which relies on Start having
						// sorted arr by id.
						nextCube = arr [arr [currentCube].GetComponent<Cube> ().getNorth ()].GetComponent<Cube> ().getID ();
						// Records the cube being left.
						previousCube = currentCube;
						if(Camera.main.GetComponent<GameManager>().getEffectOn())
							Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
						animation.CrossFade ("Run");
					}

				}

	//=============character go right===============
				if (!Camera.main.GetComponent<GameManager>().returnPause() && rightBtn.enabled && rightBtn.HitTest(touch.position) && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {

					// Once an earlier block has set nextCube, the currentCube == nextCube test
					// fails here and below, so at most one move starts per frame, though a blocked
					// earlier direction can be overridden by a later turn.
					transform.rotation = Quaternion.Euler (0, 90, 0);
					dir = (int)face.EAST;
					checkGate ();

					if (!hitGate && arr[currentCube].GetComponent<Cube> ().getEast () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getEast ()].renderer.enabled) {
						nextCube = arr [arr [currentCube].GetComponent<Cube> ().getEast ()].GetComponent<Cube> ().getID ();
						previousCube = currentCube;
						if(Camera.main.GetComponent<GameManager>().getEffectOn())
							Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
						animation.CrossFade ("Run");
					}

				}

	//=============character go down===============
				if (!Camera.main.GetComponent<GameManager>().returnPause() && downBtn.enabled && downBtn.HitTest(touch.position) && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {

					transform.rotation = Quaternion.Euler (0, 180, 0);
					dir = (int)face.SOUTH;
					checkGate ();

					if (!hitGate && arr[currentCube].GetComponent<Cube> ().getSouth () != -1 && arr [arr [currentCube].GetComponent<Cube> ().getSouth ()].renderer.enabled) {
						nextCube = arr [arr [currentCube].GetComponent<Cube> ().getSouth ()].GetComponent<Cube> ().getID ();
						previousCube = currentCube;
						if(Camera.main.GetComponent<GameManager>().getEffectOn())
							Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
						animation.CrossFade ("Run");
					}

				}

	//=============character go left===============
				if (!Camera.main.GetComponent<GameManager>().returnPause() && leftBtn.enabled && leftBtn.HitTest(touch.position) && currentCube == nextCube  && !Camera.main.GetComponent<GameManager>().meet) {

					transform.rotation = Quaternion.Euler (0, 270, 0);
					dir = (int)face.WEST;
					checkGate ();

					if (!hitGate && arr[currentCube].GetComponent<Cube> ().getWest () != -1 && arr [arr [currentCube].GetComponent<Cube> ().getWest ()].renderer.enabled) {
						nextCube = arr [arr [currentCube].GetComponent<Cube> ().getWest ()].GetComponent<Cube> ().getID ();
						previousCube = currentCube;
						if(Camera.main.GetComponent<GameManager>().getEffectOn())
							Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
						animation.CrossFade("Run");
					}

				}

			}

		}

		//==========Keyboard simulation=============
		//============character go up===============
		if (Input.GetKey ("up") && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {
			
			// Mirrors the touch blocks, using GetKey so a held arrow key repeats; ControlInput
			// runs only when not paused, so no pause test is needed here.
			transform.rotation = Quaternion.Euler (0, 0, 0);
			dir = (int)face.NORTH;
			checkGate ();

			if (!hitGate && arr[currentCube].GetComponent<Cube> ().getNorth () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getNorth ()].renderer.enabled) {
				nextCube = arr [arr [currentCube].GetComponent<Cube> ().getNorth ()].GetComponent<Cube> ().getID ();
				previousCube = currentCube;
				if(Camera.main.GetComponent<GameManager>().getEffectOn())
					Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
				animation.CrossFade ("Run");
			}
			
		}
		
		//=============character go right===============
		if (Input.GetKey ("right") && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {
			
			transform.rotation = Quaternion.Euler (0, 90, 0);
			dir = (int)face.EAST;
			checkGate ();

			if (!hitGate && arr[currentCube].GetComponent<Cube> ().getEast () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getEast ()].renderer.enabled) {
				nextCube = arr [arr [currentCube].GetComponent<Cube> ().getEast ()].GetComponent<Cube> ().getID ();
				previousCube = currentCube;
				if(Camera.main.GetComponent<GameManager>().getEffectOn())
					Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
				animation.CrossFade ("Run");
			}
		}

		//=============character go down===============
		if (Input.GetKey ("down") && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {

			transform.rotation = Quaternion.Euler (0, 180, 0);
			dir = (int)face.SOUTH;
			checkGate ();

			if (!hitGate && arr[currentCube].GetComponent<Cube> ().getSouth () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getSouth ()].renderer.enabled) {
				nextCube = arr [arr [currentCube].GetComponent<Cube> ().getSouth ()].GetComponent<Cube> ().getID ();
				previousCube = currentCube;
				if(Camera.main.GetComponent<GameManager>().getEffectOn())
					Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
				animation.CrossFade ("Run");
			}
		}

		//=============character go left===============
		if (Input.GetKey ("left") && currentCube == nextCube && !Camera.main.GetComponent<GameManager>().meet) {

			transform.rotation = Quaternion.Euler (0, 270, 0);
			dir = (int)face.WEST;
			checkGate ();

			if (!hitGate && arr[currentCube].GetComponent<Cube> ().getWest () != -1 && arr[arr [currentCube].GetComponent<Cube> ().getWest ()].renderer.enabled) {
				nextCube = arr [arr [currentCube].GetComponent<Cube> ().getWest ()].GetComponent<Cube> ().getID ();
				previousCube = currentCube;
				if(Camera.main.GetComponent<GameManager>().getEffectOn())
					Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.move,0.2f);
				animation.CrossFade ("Run");
			}
		}

	}

}
