/*
 * Stage-select screen for the series that GameManager reports. Start reads per-stage star counts
 * from the XmlManager on the same object, sizes each button from the screen's larger side and
 * picks each button's texture. Every frame pageSwap shows one of two pages of stage labels,
 * switched by the left and right arrows. Update then loads the scene of a touched, unlocked stage,
 * or scene 0 for the back button. A negative star count marks a stage locked, and 0 to 3 choose
 * the star textures.
 */
using UnityEngine;
using System.Xml;

public class Transition : MonoBehaviour {
	public GUITexture[] level;
	public GUITexture[] levelText;

	public GUITexture BG;
	public Texture[] bgImage;

	public bool[] stageEnabled;
	public int[] stageStar;

	public Texture zero;
	public Texture one;
	public Texture two;
	public Texture three;
	public Texture locked;

	public GUITexture left;
	public GUITexture right;

	public GUITexture goback;
	
	public XmlManager manager;
	/// <summary>
	/// Attribute value matched against each "sery" element; series 0 uses Forest, 1 uses Desert,
	/// and any other value keeps whatever the field already held.
	/// </summary>
	public string loadName;
	public int sery;
	// Use this for initialization
	void Awake(){
		manager = gameObject.GetComponent<XmlManager>();
	}
	void Start () {
		sery = Camera.main.GetComponent<GameManager>().getSery();
		int i = 0;
		if (sery == 0){
			loadName = "Forest";
		}else if(sery == 1){
			loadName = "Desert";
		}
		BG.texture = bgImage[sery];

		if((manager != null) && (manager.available))
		{
			// Each child of the matching series element is parsed in order as an int star count,
			// filling stageStar and stageEnabled from index 0; int.Parse throws on text that is
			// not a number.
			foreach (XmlElement list_item in manager.GetNodeList("sery")){
				if (list_item.GetAttribute("name") == loadName){
					foreach (XmlElement ChildNode in list_item){
						int stars = int.Parse(ChildNode.InnerText);
						stageStar[i] = stars;
						if (stars < 0)
							stageEnabled[i] = false;
						else
							stageEnabled[i] = true;
						i++;
					}
				}
			}
		}

		// n is the larger screen side; each button becomes a square of n/9 centred on its
		// position, so 1920x1080 gives about 213.3 pixels with an inset of about -106.7.
		float n = 0;
		if(Screen.width < Screen.height){
			n = Screen.height;
		}else{
			n = Screen.width;
		}

		for (int j= 0; j < level.Length; j++){
			
			level[j].pixelInset = new Rect(-n / 18, -n / 18, n / 9, n / 9);
			if (stageEnabled[j] == false)
				level[j].texture = locked;
			else if (stageStar[j] == 0)
				level[j].texture = zero;
			else if (stageStar[j] == 1)
				level[j].texture = one;
			else if (stageStar[j] == 2)
				level[j].texture = two;
			else if (stageStar[j] == 3)
				level[j].texture = three;
		}
		for (int j= 0; j < levelText.Length; j++){
			levelText[j].pixelInset = new Rect(-n / 18, -n / 18, n / 9, n / 9);
			// Labels 0 to 17 make up the first page and start visible; the rest stay hidden until
			// the right arrow is touched.
			if(j >= 18){
				levelText[j].enabled = false;
			}else{
				levelText[j].enabled = true;
			}
		}
		left.pixelInset = new Rect(-n / 18, -n / 18, n / 9, n / 9);
		right.pixelInset = new Rect(-n / 18, -n / 18, n / 9, n / 9);
	}

	/// <summary>
	/// Which page is showing is read from whether levelText[0] is enabled: if it is, page one is up
	/// and only the right arrow is offered.
	/// </summary>
	void pageSwap(){
		if(levelText[0].enabled){
			right.enabled = true;
			left.enabled = false;
		}else{
			right.enabled = false;
			left.enabled = true;
		}
		foreach (Touch t in Input.touches){
			if (t.phase == TouchPhase.Ended){
				if(right.enabled && right.HitTest(t.position)){
					if(Camera.main.GetComponent<GameManager>().getEffectOn())
						Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1.0f);
					for (int j = 0; j < levelText.Length; j++){
						if(j >= 18){
							levelText[j].enabled = true;
						}else{
							levelText[j].enabled = false;
						}
					}
				}
				if(left.enabled && left.HitTest(t.position)){
					if(Camera.main.GetComponent<GameManager>().getEffectOn())
						Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1.0f);
					for (int j = 0; j < levelText.Length; j++){
						if(j >= 18){
							levelText[j].enabled = false;
						}else{
							levelText[j].enabled = true;
						}
					}
				}
			}
		}
		// The level buttons serve both pages: on page one button i shows stage i, on page two it
		// shows stage i+18, and a locked stage also hides its label.
		if(levelText[0].enabled){
			for (int i= 0; i < level.Length; i++){
				if (stageEnabled[i] == false){
					level[i].texture = locked;
					levelText[i].enabled = false;
				}
				else if (stageStar[i] == 0)
					level[i].texture = zero;
				else if (stageStar[i] == 1)
					level[i].texture = one;
				else if (stageStar[i] == 2)
					level[i].texture = two;
				else if (stageStar[i] == 3)
					level[i].texture = three;
			}
		}
		if(!levelText[0].enabled){
			for (int i= 0; i < level.Length; i++){
				if (stageEnabled[i+18] == false){
					level[i].texture = locked;
					levelText[i+18].enabled = false;
				}
				else if (stageStar[i+18] == 0)
					level[i].texture = zero;
				else if (stageStar[i+18] == 1)
					level[i].texture = one;
				else if (stageStar[i+18] == 2)
					level[i].texture = two;
				else if (stageStar[i+18] == 3)
					level[i].texture = three;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		pageSwap();

		foreach (Touch t in Input.touches){
			if (t.phase == TouchPhase.Ended){
				if(goback.enabled && goback.HitTest(t.position)){
					if(Camera.main.GetComponent<GameManager>().getEffectOn())
						Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.selecting, 1.0f);
					Application.LoadLevel(0);
				}
				// Only a visible label of an unlocked stage responds; the scene index is i + 2 +
				// sery*36, so label 3 in series 1 loads scene 41.
				for (int i= 0; i < levelText.Length; i++){
					if (stageEnabled[i] == true && levelText[i].enabled && levelText[i].HitTest(t.position)){
						if(Camera.main.GetComponent<GameManager>().getEffectOn())
							Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.selecting, 1.0f);
						Application.LoadLevel(i + 2 + sery * 36);
					}
				}
			}
		}
		//debug

		if(Input.GetKeyDown(KeyCode.Keypad0))
		{
			// Keypad0 to Keypad9 load scenes 1 to 10 directly; the else-if chain lets only the
			// first pressed key act in a frame.
			Application.LoadLevel(1);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad1))
		{
			Application.LoadLevel(2);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad2))
		{
			Application.LoadLevel(3);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad3))
		{
			Application.LoadLevel(4);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad4))
		{
			Application.LoadLevel(5);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad5))
		{
			Application.LoadLevel(6);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad6))
		{
			Application.LoadLevel(7);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad7))
		{
			Application.LoadLevel(8);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad8))
		{
			Application.LoadLevel(9);
		}
		else if(Input.GetKeyDown(KeyCode.Keypad9))
		{
			Application.LoadLevel(10);
		}
	}
}
