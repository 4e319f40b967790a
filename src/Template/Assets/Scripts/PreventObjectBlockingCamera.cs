using UnityEngine;

public class PreventObjectBlockingCamera : MonoBehaviour 
{
	private Transform male;
	private Transform female;
	
	void Start()
	{
		male = GameObject.Find("male 1").transform;
		female = GameObject.Find("female 1").transform;
	}
	
	void OnEnable()
	{
	}
}
