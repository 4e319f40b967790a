/*
 * Drives the options screen. Start seeds the background and effect toggles from the GameManager on
 * the main camera. Each frame Update copies the toggle states back into it, shows the texture for
 * the current language index, and advances that index when a click was flagged. A touch released
 * on the return button writes language, bgm and effect into the manager's XML document before
 * loading scene 0, so GameManager is the state shared with the rest of the game.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
public class OptionScreen : MonoBehaviour {
	public XmlManager manager;
	public GameObject bg;
	public GameObject effect;
	public GameObject langBtn;
	public GameObject lang;

	/// <summary>
	/// Set by OnClick and cleared at the end of the next Update, so each click advances the
	/// language exactly once.
	/// </summary>
	public bool click;

	public Texture eng, chi, jpn;

	public GUITexture re;
	
	// Use this for initialization
	void Start () {
		float max = 0;
		if (Screen.width < Screen.height) {
			max = Screen.height;	
		} else {
			max = Screen.width;
		}
		// The return button is a centered square one ninth of the larger screen side; a 1920-wide
		// screen gives about 213 px, offset by about -107 px on each axis.
		re.pixelInset = new Rect(-max/18f, -max/18f, max/9f, max/9f);
		bg.GetComponent<tk2dUIToggleControl>().IsOn = Camera.main.GetComponent<GameManager>().getBgOn();
		effect.GetComponent<tk2dUIToggleControl>().IsOn = Camera.main.GetComponent<GameManager>().getEffectOn();
	}
	
	// Update is called once per frame
	void Update () {
		if(bg.GetComponent<tk2dUIToggleControl>().IsOn){
			Camera.main.GetComponent<GameManager>().setBg(true);
		}else{
			Camera.main.GetComponent<GameManager>().setBg(false);
		}
		
		if(effect.GetComponent<tk2dUIToggleControl>().IsOn){
			Camera.main.GetComponent<GameManager>().setEffect(true);
		}else{
			Camera.main.GetComponent<GameManager>().setEffect(false);
		}

		// Indices 0, 1 and 2 select eng, chi and jpn; any other value leaves the current texture
		// in place.
		if(Camera.main.GetComponent<GameManager>().getLang() == 0){
			lang.renderer.material.mainTexture = eng;
		}else if(Camera.main.GetComponent<GameManager>().getLang() == 1){
			lang.renderer.material.mainTexture = chi;
		}else if(Camera.main.GetComponent<GameManager>().getLang() == 2){
			lang.renderer.material.mainTexture = jpn;
		}
		if(click){
			// Cycles 0→1→2→0: from 2 the increment gives 3, which is immediately reset to 0.
			Camera.main.GetComponent<GameManager>().setLang(Camera.main.GetComponent<GameManager>().getLang()+1);
			if(Camera.main.GetComponent<GameManager>().getLang() > 2){
				Camera.main.GetComponent<GameManager>().setLang(0);
			}
		}
		click = false;
		foreach (Touch t in Input.touches) {
			if (t.phase == TouchPhase.Ended) {
				if (re.HitTest(t.position) == true) {
					// Saving before LoadLevel is what persists this screen's choices.
					save();
					Application.LoadLevel(0);
				}
			}
		}
	}
	void OnClick(){
		click = true;
	}
	void save(){
		// Elements are matched by their name attribute: lang stores the index as text, while bgm
		// and effect store "1" or "0". Save runs after each matched write.
		XmlNodeList list = manager.GetNodeList("sery");
		foreach(XmlElement element in list){
			if(element.GetAttribute("name")=="lang"){
				element.InnerText = Camera.main.GetComponent<GameManager>().getLang().ToString();
				manager.Save();
			}
			if(element.GetAttribute("name")=="bgm"){
				if(Camera.main.GetComponent<GameManager>().getBgOn()){
					element.InnerText = "1";
					manager.Save();
				}else{
					element.InnerText = "0";
					manager.Save();
				}
			}
			if(element.GetAttribute("name")=="effect"){
				if(Camera.main.GetComponent<GameManager>().getEffectOn()){
					element.InnerText = "1";
					manager.Save();
				}else{
					element.InnerText = "0";
					manager.Save();
				}
			}
		}
	}
}
