/*
 * Base component for in-level switches: subclasses set type and override Action, and the public
 * helpers push state onto the objects in targets. Each helper walks targets and branches on
 * whether a target carries an Operate or a Switch. Operate targets are toggled or turned on and
 * off, while Switch targets only have their controlable flag changed and their colour refreshed by
 * UpdateMaterial. The three pointer fields hold sibling marker objects found under the parent, and
 * the pointer helpers pick, show or hide one marker per target. findPointer must have run on a
 * target before any pointer helper reaches it.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	/// <summary>
	/// Holds a TYPE value cast to int; it stays 0 (LEVEL) unless a subclass assigns it, and
	/// getSType and UpdateMaterial read it.
	/// </summary>
	protected int type;
	public enum TYPE{LEVEL, PPLATE, TORCH};

	public bool m_active;
	/// <summary>
	/// When false, UpdateMaterial paints the switch black; the targets helpers of another switch
	/// set or flip it.
	/// </summary>
	public bool controlable = true;

	/// <summary>
	/// Objects this switch drives; an entry with neither an Operate nor a Switch component is
	/// passed over by every helper.
	/// </summary>
	public GameObject[] targets;

	/// <summary>
	/// Empty hook for subclasses to override; checkSwitch calls it when a lever is used or a
	/// pressure plate is entered or left.
	/// </summary>
	public virtual void Action(){
		
	}

	public GameObject pointer = null;
	public GameObject pointerMale = null;
	public GameObject pointerFemale = null;

	/// <summary>
	/// Looks up the siblings named PointMale and Point under the parent and starts with Point as
	/// the current pointer; both children must exist, since .gameObject is read straight from each
	/// Find result.
	/// </summary>
	public void findPointer(){
		pointerMale = transform.parent.Find("PointMale").gameObject;
		pointerFemale = transform.parent.Find("Point").gameObject;
		pointer = pointerFemale;
	}

	public int getSType(){
		return type;
	}

	public bool isActive(){
		return m_active;
	}
	public void setActive(){
		m_active = !m_active;
	}
	public void setActive(bool in_active){
		m_active = in_active;
	}
	public void setControlable(){
		controlable = !controlable;
	}
	public void setControlable(bool in_controlable){
		controlable = in_controlable;
	}

	/// <summary>
	/// Toggles each target: an Operate flips through its own setActive, a Switch flips controlable
	/// and repaints. An object carrying both is handled only as an Operate, because that branch is
	/// checked first.
	/// </summary>
	public void targetsActive(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null){
				targets[i].GetComponent<Operate>().setActive();
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().setControlable();
				if (targets[i].GetComponent<Switch>() != null){
					targets[i].GetComponent<Switch>().UpdateMaterial();
				}
			}
		}
	}
	/// <summary>
	/// Forces targets on: turnOn is called only on Operate targets not already active, and Switch
	/// targets become controlable and are repainted.
	/// </summary>
	public void targetsOn(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null){
				if (!targets[i].GetComponent<Operate>().m_active){
					targets[i].GetComponent<Operate>().turnOn();
				}
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().setControlable(true);
				if (targets[i].GetComponent<Switch>() != null){
					targets[i].GetComponent<Switch>().UpdateMaterial();
				}
			}
		}
	}
	/// <summary>
	/// Mirror of targetsOn: active Operate targets get turnOff, and Switch targets lose controlable
	/// and are repainted.
	/// </summary>
	public void targetsOff(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null){
				if (targets[i].GetComponent<Operate>().m_active){
					targets[i].GetComponent<Operate>().turnOff();
				}
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().setControlable(false);
				if (targets[i].GetComponent<Switch>() != null){
					targets[i].GetComponent<Switch>().UpdateMaterial();
				}
			}
		}
	}

	/// <summary>
	/// Makes the male marker the current pointer on each target and hides the female one if it is
	/// showing. An Operate whose pointer is still null does not take the first branch and falls
	/// through to the Switch check.
	/// </summary>
	public void pointerSetMale(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null && targets[i].GetComponent<Operate>().pointer != null){
				targets[i].GetComponent<Operate>().pointer = targets[i].GetComponent<Operate>().pointerMale;
				if(targets[i].GetComponent<Operate>().pointerFemale.activeSelf){
					targets[i].GetComponent<Operate>().pointerFemale.SetActive(false);
				}
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().pointer = targets[i].GetComponent<Switch>().pointerMale;
				if(targets[i].GetComponent<Switch>().pointerFemale.activeSelf){
					targets[i].GetComponent<Switch>().pointerFemale.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Mirror of pointerSetMale: selects the female marker and hides the male one.
	/// </summary>
	public void pointerSetFemale(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null && targets[i].GetComponent<Operate>().pointer != null){
				targets[i].GetComponent<Operate>().pointer = targets[i].GetComponent<Operate>().pointerFemale;
				if(targets[i].GetComponent<Operate>().pointerMale.activeSelf){
					targets[i].GetComponent<Operate>().pointerMale.SetActive(false);
				}
			}
			else if(targets[i].GetComponent<Switch>() != null){
				
				targets[i].GetComponent<Switch>().pointer = targets[i].GetComponent<Switch>().pointerFemale;
				if(targets[i].GetComponent<Switch>().pointerMale.activeSelf){
					targets[i].GetComponent<Switch>().pointerMale.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Shows each target's current pointer; pointerInAct hides the same objects again.
	/// </summary>
	public void pointerAct(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null && targets[i].GetComponent<Operate>().pointer != null){
				targets[i].GetComponent<Operate>().pointer.SetActive(true);
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().pointer.gameObject.SetActive(true);
			}
		}
	}

	public void pointerInAct(){
		for(int i = 0; i < targets.Length; i++){
			if (targets[i].GetComponent<Operate>() != null && targets[i].GetComponent<Operate>().pointer != null){
				targets[i].GetComponent<Operate>().pointer.SetActive(false);
			}
			else if(targets[i].GetComponent<Switch>() != null){
				targets[i].GetComponent<Switch>().pointer.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// A LEVEL switch colours every child of the parent's "switch" child black when not controlable
	/// and gray otherwise; a PPLATE colours the parent's "PressurePlate" child black or white. Any
	/// other type is left unchanged.
	/// </summary>
	protected void UpdateMaterial(){
		if(type == (int)TYPE.LEVEL){
			if(!controlable){
				foreach(Transform child in transform.parent.transform.FindChild("switch")){
					child.renderer.material.color = Color.black;
				}
			}else{
				foreach(Transform child in transform.parent.transform.FindChild("switch")){
					child.renderer.material.color = Color.gray;
				}
			}
		}else if (type == (int)TYPE.PPLATE){
			if(!controlable){
				transform.parent.transform.FindChild("PressurePlate").renderer.material.color = Color.black;
			}else{
				transform.parent.transform.FindChild("PressurePlate").renderer.material.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Moves both the current pointer and the male marker to this switch's x and z at height 1.0
	/// and hides them; it does nothing until findPointer has set pointer.
	/// </summary>
	protected void setPointer(){
		if(pointer != null){
			pointer.transform.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
			pointer.gameObject.SetActive(false);
			pointerMale.transform.position = new Vector3(transform.position.x, 1.0f, transform.position.z);
			pointerMale.gameObject.SetActive(false);
		}
	}
}
