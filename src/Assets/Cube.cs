/*
 * Gives each cube tile an id from a shared static counter in Awake and, in Start, finds its north,
 * east, south and west neighbours by short raycasts, storing their ids for Character to follow.
 * The static flag isAllCubeIdentityAssigned tells Character when ids are ready, and resetCubeID
 * zeroes the counter for the next numbering.
 */
using UnityEngine;

public class Cube : MonoBehaviour {

	/*========struct Direction================*/
	public struct Direction { public int north, east, south, west; }

	public int id;                 //======each cube’s id should be different=======
	/// <summary>
	/// Cleared by every Awake and set again only by the cube that receives id count − 1, e.g. id 4
	/// of 5 cubes.
	/// </summary>
	public static bool isAllCubeIdentityAssigned; //=======Check whether all cubes’ id have been assigned=======
	RaycastHit hit;
	public float distance = 1.0f;
	Vector3 forwardDir;
	Vector3 ray;
	Direction dir = new Direction();
	/// <summary>
	/// Static, so it survives scene loads until resetCubeID sets it back to 0.
	/// </summary>
	public static int cubeID = 0;

	/*========reset the cube’s id================*/
	public void resetCubeID(){
		cubeID = 0;
	}

	// Use this for initialization
	void Awake () {
		isAllCubeIdentityAssigned = false;
		// Bumps the counter while isCubeIdentityDuplicated reports a clash, then takes the counter
		// value and advances it; with fresh cubes all holding 0, the first gets 0 and leaves the
		// counter at 1.
		while (true) {
			if (!isCubeIdentityDuplicated ()) {
				id = cubeID++;
				//========you can’t move in this direction=======
				dir.north = dir.east = dir.south = dir.west = -1;
				if (id == GameObject.FindGameObjectsWithTag ("Cube").Length - 1)
					isAllCubeIdentityAssigned = true;
				break;
			} else
				cubeID++;
		}
	}

	/*========cube can’t be assigned the same id======*/
	bool isCubeIdentityDuplicated() {
		GameObject[] arr;
		arr = GameObject.FindGameObjectsWithTag ("Cube");
		foreach (GameObject obj in arr) {
			// Compares with the counter plus one, not the counter itself.
			if (cubeID + 1 == obj.GetComponent<Cube> ().getID ())
				return true;
		}
		return false;
	}

	// Use this for initialization
	void Start () {
		// Runs in Start, after the scene's cubes have run Awake and set their ids, so the ids read
		// from hit neighbours are settled.
		setRayDirection ();
	}

	/*========set the ray’s direction===========*/
	void setRayDirection(){
		for(int i = 0; i < 4; i++){
			switch(i){

			//==========check north=============
			case 0:
				forwardDir = new Vector3(0,0,1);
				// TransformDirection turns the axis into world space, so a rotated cube probes
				// along its own axes; a hit counts only within distance units and on a Cube-tagged
				// collider, else that side stays -1.
				ray = transform.TransformDirection(forwardDir);
				if(Physics.Raycast(transform.position, ray, out hit, distance) && hit.collider.gameObject.tag == "Cube")
					dir.north = hit.collider.gameObject.GetComponent<Cube>().getID();
				break;

			//==========check east=============
			case 1:
				forwardDir = new Vector3(1,0,0);
				ray = transform.TransformDirection(forwardDir);
				if(Physics.Raycast(transform.position, ray, out hit, distance) && hit.collider.gameObject.tag == "Cube")
					dir.east = hit.collider.gameObject.GetComponent<Cube>().getID();
				break;
			
			//==========check south=============
			case 2:
				forwardDir = new Vector3(0,0,-1);
				ray = transform.TransformDirection(forwardDir);
				if(Physics.Raycast(transform.position, ray, out hit, distance) && hit.collider.gameObject.tag == "Cube")
					dir.south = hit.collider.gameObject.GetComponent<Cube>().getID();
				break;

			//==========check west=============
			case 3:
				forwardDir = new Vector3(-1,0,0);
				ray = transform.TransformDirection(forwardDir);
				if(Physics.Raycast(transform.position, ray, out hit, distance) && hit.collider.gameObject.tag == "Cube")
					dir.west = hit.collider.gameObject.GetComponent<Cube>().getID();
				break;
			}
		}
	}

	/*===========public get and set method============*/

	public int getID(){ return id; }

	public int getNorth(){ return dir.north; }

	public int getEast(){ return dir.east; }

	public int getSouth(){ return dir.south; }

	public int getWest(){ return dir.west; }

	/// <summary>
	/// Setters overwrite a link directly; -1 closes that side to movement.
	/// </summary>
	public void setNorth(int index){ dir.north = index; }

	public void setEast(int index){ dir.east = index; }

	public void setSouth(int index){ dir.south = index; }

	public void setWest(int index){ dir.west = index; }

}
