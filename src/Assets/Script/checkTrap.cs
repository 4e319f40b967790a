/*
 * Trigger that springs Operate traps on contact: on entry, an active Operate tagged "Operate" with
 * type below 3 gets Action with this object; while staying, any active Operate of type 1 fires on
 * every frame, with no tag check.
 */
using UnityEngine;

public class checkTrap : MonoBehaviour {
	void OnTriggerEnter(Collider target){

		if(target.gameObject.tag == "Operate" && target.gameObject.GetComponent<Operate>()){
			Operate trap = target.gameObject.GetComponent<Operate>();
			if(target.gameObject.GetComponent<Operate>().isActive() 
			   && target.gameObject.GetComponent<Operate>().getOperateType() < 3){
				Debug.Log(trap.isActive());
				trap.Action(gameObject);
			}
		}

	}
	void OnTriggerStay(Collider target){

		if(target.gameObject.tag == "Operate" && target.gameObject.GetComponent<Operate>()){

		}


		if(target.gameObject.GetComponent<Operate>()){
			if(target.gameObject.GetComponent<Operate>().isActive() 
			   && target.gameObject.GetComponent<Operate>().getOperateType() == 1){
				Operate trap = target.gameObject.GetComponent<Operate>();
				Debug.Log(trap.isActive());
				trap.Action(gameObject);
			}
		}
	}
	void OnTriggerExit(){
	}
}
