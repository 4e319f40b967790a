/*
 * Stage-select handler: on each ended touch, a hit on buttons one to ten stores the level in
 * GameManager and then loads a scene. Button one maps to 2 and each following button adds one, up
 * to 11 for ten.
 */
using UnityEngine;

public class Transition_old : MonoBehaviour {
	
	public GUITexture one;
	public GUITexture two;
	public GUITexture three;
	public GUITexture four;
	public GUITexture five;
	
	public GUITexture six;
	public GUITexture seven;
	public GUITexture eight;
	public GUITexture nine;
	public GUITexture ten;
	
	public GUITexture eleven;
	public GUITexture twelve;
	public GUITexture thirteen;
	public GUITexture fourteen;
	public GUITexture fifteen;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// All ten button tests run for every ended touch rather than stopping at the first hit.
		foreach (Touch t in Input.touches){
			if (t.phase == TouchPhase.Ended){
				// setLevel gets the same number that is passed to LoadLevel, so the level stored
				// in GameManager equals the scene index.
				if(one.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(2);
					Application.LoadLevel(2);
				}
				if(two.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(3);
					Application.LoadLevel(3);
				}
				if(three.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(4);
					Application.LoadLevel(4);
				}
				if(four.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(5);
					Application.LoadLevel(5);
				}
				if(five.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(6);
					Application.LoadLevel(6);
				}
				
				if(six.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(7);
					Application.LoadLevel(7);
				}
				if(seven.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(8);
					Application.LoadLevel(8);
				}
				if(eight.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(9);
					Application.LoadLevel(9);
				}
				if(nine.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(10);
					Application.LoadLevel(10);
				}
				if(ten.HitTest(t.position)){
					Camera.main.GetComponent<GameManager>().setLevel(11);
					Application.LoadLevel(11);
				}
			}
		}
	}
}
