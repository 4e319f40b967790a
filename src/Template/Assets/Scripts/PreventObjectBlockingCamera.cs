/*
 * Each frame, after movement, casts a ray from this object toward two characters found by name. It
 * hides the renderer of whatever collider is hit first and restores renderers hidden in the
 * previous frame that no longer block.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreventObjectBlockingCamera : MonoBehaviour 
{
	private Transform male;
	private Transform female;
	private List<Renderer> hidden = new List<Renderer>();
	
	void Start()
	{
		male = GameObject.Find("male 1").transform;
		female = GameObject.Find("female 1").transform;
	}
	
	void OnEnable()
	{
	}
	
	//hide what stands between the camera and a character, show again what no longer does
	void LateUpdate()
	{
		List<Renderer> blocking = new List<Renderer>();
		foreach(Transform character in new Transform[]{male, female})
		{
			RaycastHit hit;
			// The ray stops at the character's distance, so only colliders in between count;
			// hitting the character itself yields null.
			Renderer r = Physics.Raycast(transform.position, character.position - transform.position, out hit, Vector3.Distance(transform.position, character.position)) && hit.collider.transform != character ? hit.collider.renderer : null;
			// A renderer hidden last frame is already disabled, so hidden.Contains keeps it
			// eligible as a blocker.
			if(r != null && (r.enabled || hidden.Contains(r)))
				blocking.Add(r);
		}
		// Restoring first and then disabling means a renderer in both lists ends up disabled.
		foreach(Renderer r in hidden)
			if(r != null)
				r.enabled = true;
		foreach(Renderer r in blocking)
			r.enabled = false;
		hidden = blocking;
	}
}
