/*
 * Light mechanism: Start puts each marker in points one unit below the light with the same index,
 * the markers show only while LT reports onIt, and setActive toggles m_active and every light.
 */
using UnityEngine;

public class LightingTool : Operate {
	public GameObject [] light ;
	public GameObject [] points;
	public LevelTrigger LT;
	// Use this for initialization
	void Start () {
		type = (int) TYPE.LIGHT;
		for(int i = 0 ; i < light.Length ; i ++)
		{
			points[i].transform.position = new Vector3(light[i].transform.position.x,light[i].transform.position.y-1,light[i].transform.position.z);
		}

	}
	void Update(){
		if(LT.onIt){
			for(int i = 0 ; i < points.Length ; i ++)
			    points[i].SetActive(true);
			}
		else{
			for(int i = 0 ; i < points.Length ; i ++)
		    	points[i].SetActive(false);
			}
	}
	
	public override void setActive (){
		m_active = !m_active ;
		for(int i = 0 ; i < light.Length ; i ++)
		{
			light[i].SetActive(!light[i].activeSelf);
		}
	}
}
