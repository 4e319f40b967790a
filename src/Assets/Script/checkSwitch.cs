using UnityEngine;

public class checkSwitch : MonoBehaviour {

	public Switch pb;

	void OnTriggerStay(Collider target) {
		if(target.gameObject.tag == "Switch" && target.gameObject.GetComponent<Switch>().getSType() == (int)Switch.TYPE.LEVEL){
			if(Input.GetKeyUp("space")){
				Debug.Log("Detected");
				target.gameObject.GetComponent<Switch>().Action();
			}
		}
	}
	
	void OnTriggerEnter(Collider target){

		if(target.gameObject.tag == "Switch" && target.gameObject.GetComponent<Switch>().getSType() == (int)Switch.TYPE.PPLATE){
			pb = target.gameObject.GetComponent<Switch>();
			target.gameObject.GetComponent<Switch>().Action();
		}
		
	}
	
	void OnTriggerExit(Collider target){
		if (pb != null){
			pb.Action();
		}
		pb = null;
	}
}
