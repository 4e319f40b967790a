/*
 * Sets end, which GameManager.checkLevel polls, when a Player-tagged collider enters.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
	
	public bool end;

	public void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.tag == "Player")
        {
			GetComponent<Cube>().resetCubeID();
			end = true;
		}
	}
}
