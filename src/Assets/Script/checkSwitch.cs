/*
 * Player-side trigger that works switches: a LEVEL switch being touched is remembered and fired
 * when space is released, while a PPLATE switch fires Action on entry and again on exit.
 */
using UnityEngine;

public class checkSwitch : MonoBehaviour {

	public Switch pb;
	Switch lever;

	void Update() {
		if(lever != null && Input.GetKeyUp("space")){
			Debug.Log("Detected");
			lever.Action();
		}
	}

	void OnTriggerStay(Collider target) {
		if(target.gameObject.tag == "Switch" && target.gameObject.GetComponent<Switch>().getSType() == (int)Switch.TYPE.LEVEL){
			lever = target.gameObject.GetComponent<Switch>();
		}
	}
	
	void OnTriggerEnter(Collider target){

		if(target.gameObject.tag == "Switch" && target.gameObject.GetComponent<Switch>().getSType() == (int)Switch.TYPE.PPLATE){
			pb = target.gameObject.GetComponent<Switch>();
			target.gameObject.GetComponent<Switch>().Action();
		}
		
	}
	
	void OnTriggerExit(Collider target){
		// Clearing lever stops space from firing a switch that is no longer touched.
		if (lever != null && target.gameObject == lever.gameObject){
			lever = null;
		}
		if (pb != null && target.gameObject == pb.gameObject){
			pb.Action();
			pb = null;
		}
	}
}
