/*
 * Base component for level mechanisms: a subclass stores its TYPE code in type and overrides
 * Action or setActive, while turnOn and turnOff set m_active and play the "active" or "stoped"
 * clip on ani when it is assigned. findPointer fills the pointer fields that setPointer then moves
 * to height 1 above this object and hides.
 */
using UnityEngine;

public class Operate : MonoBehaviour {
	protected enum TYPE
	{
		SPIKE=0,
		TELEPORT,
		LIGHT,
		GATE,
		ROLLINGSTONETRAP,
		SICKLE,
		ARROW
	};
	public GameObject ani;
	public GameObject pointer;
	public GameObject pointerMale;
	public GameObject pointerFemale;
	protected int type;
	public bool m_active;
	public GameObject Cube;
	
	public void setPointer(){
		if(pointer != null){
			pointer.transform.position = new Vector3(transform.position.x,1,transform.position.z);
			pointer.SetActive(false);	
			
			pointerMale.transform.position = new Vector3(transform.position.x,1,transform.position.z);
			pointerMale.SetActive(false);	
		}		
	}

	public void findPointer()
	{		
		// A Teleport keeps its PointMale and Point markers as its own children, while other
		// mechanisms find them as siblings under the parent. The female marker then becomes the
		// default pointer.
		if(gameObject.GetComponent<Teleport>())
		{
			pointerMale = transform.Find("PointMale").gameObject;
			pointerFemale = transform.Find("Point").gameObject;		
		}else{
			pointerMale = transform.parent.Find("PointMale").gameObject;
			pointerFemale =transform.parent.Find("Point").gameObject;	
		}
		
		pointer = pointerFemale;
	}
	
	public virtual void Action()
	{

	}
	public virtual void Action(GameObject player)
	{
		
	}
	
	public int getOperateType()
	{
		return type;
	}
	public Operate getThis()
	{
		return this;
	}
	
	public bool isActive()
	{
		return m_active;
	}

	public virtual void setActive()
	{

	}
	
	public void turnOff()
	{
		m_active = false;
		if(ani != null && !m_active){
			ani.animation.Play("stoped");
		}
	}
	
	public void turnOn()
	{
		m_active = true;	
		if(ani != null)
		{
			ani.animation.Play("active");
		}
	}
}
