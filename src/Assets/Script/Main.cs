/*
 * Runs the title and stage-select screen frame by frame. Phase 0 brings Ani toward the camera and
 * waits for a tap or space. Phase 1 first uses mode 1, where swap spreads out the stage cards,
 * then mode 2, where updatePos glides them, checkSlide changes currentStage, getInput loads a
 * series and displayNum shows stars. Start reads star totals and settings from the XmlManager save
 * data.
 */
using UnityEngine;
using System.Xml;

public class Main : MonoBehaviour {
	public int phase;
	public GUITexture Bg;
	public  GUITexture[] stages;
	public Texture[] stagesBg;
	public GUITexture play,setting,option,leaf;
	public int mode = 1;
	public int currentStage;
	public bool swapMode;
	public float count;
	public GameObject selectGroup;
	/// <summary>
	/// Index 0 is Forest and index 1 is Desert, so only currentStage 0 and 1 get a per-stage count
	/// in displayNum.
	/// </summary>
	public int[] totalStars = new int[2];
	public int[] maxStars = new int[2];
	public XmlManager manager ;
	public Texture locked,unlocked;
	public GameObject Num,NumAll;
	public GameObject secCam;
	public GameObject Ani;
	public bool swaping;
	/// <summary>
	/// Static, so it survives scene loads: once a tap leaves the title, later visits start straight
	/// in phase 1.
	/// </summary>
	public static bool startGame = true;
	//start
	void Awake() {
		manager = gameObject.GetComponent<XmlManager>();
	}

	void Start () {
		phase = 0;
		screenSet();
		leaf.pixelInset = new Rect (-Screen.height/16,-Screen.height/16,Screen.height/8,Screen.height/8);
		if(startGame)
		{
			phase = 0;
			AdBannerObserver.Initialize("YOUR_AD_PUBLISHER_ID",
			                            "test_device_code_here",
			                            2.0f);
			
			selectGroup.SetActive(false);
		}else{
			phase = 1;
			selectGroup.SetActive(true);
		}
		if(manager!=null)
		{
			if(manager.available){
				// Children of a Forest or Desert element are levels whose text is the earned star
				// count, and each level adds 3 to the maximum whatever it holds; int.Parse throws
				// on non-numeric text.
				foreach(XmlElement element in manager.GetNodeList("sery")){
					//the element is sery and sery name is forest
					if(element.GetAttribute("name") == "Forest")
						foreach(XmlElement level in element)
						{
							// Negative counts are skipped: Forest levels saved as 3, 0 and 2 give
							// totalStars[0] 5 and maxStars[0] 9.
							int stars = int.Parse(level.InnerText);
							if(stars>0)
								//add the total number form forest
								totalStars[0]+=stars;
							//Max do not need to check
							maxStars[0]+=3;
						}
						if(element.GetAttribute("name") == "Desert")
							foreach(XmlElement level in element)
						{
							
							int stars = int.Parse(level.InnerText);
							if(stars>0)
								totalStars[1]+=stars;
							maxStars[1]+=3;
						}
					if(element.GetAttribute("name") == "lang")
						Camera.main.GetComponent<GameManager>().setLang(int.Parse(element.InnerText));
					// Only 1 or 0 changes the setting; any other number leaves it as it was.
					if(element.GetAttribute("name") == "bgm")
						if(int.Parse(element.InnerText) == 1)
							Camera.main.GetComponent<GameManager>().setBg(true);
						else if(int.Parse(element.InnerText) == 0)
							Camera.main.GetComponent<GameManager>().setBg(false);
					if(element.GetAttribute("name") == "effect")
						if(int.Parse(element.InnerText) == 1)
							Camera.main.GetComponent<GameManager>().setEffect(true);
						else if(int.Parse(element.InnerText) == 0)
							Camera.main.GetComponent<GameManager>().setEffect(false);
				}
				// The Desert card shows locked until the Forest total reaches 54, the same
				// threshold getInput checks before loading it.
				if(totalStars[0]<54)
				{stages[1].texture = locked;}
				else{
					stages[1].texture = unlocked;}
			}
		}
	}//END OF START

	void OnGUI() {
	}	
	//Set up screen display
	void screenSet()
	{
		// small is the shorter screen side, so sizes follow it in portrait and landscape.
		float small=0;
		if(Screen.width > Screen.height)
		{
			small = Screen.height;
		}else{
			small = Screen.width;
		}

		for(int i = 0 ; i < stages.Length ; i ++)
		{
			// The inset is centred on the card's position: a 720-pixel short side gives a 480 by
			// 288 card offset by -240 and -144.
			stages[i].pixelInset	 = new Rect(-small/3,-small/5,small/1.5f,small/2.5f);
			if(i==0)
				stages[i].transform.position = new Vector3(0f,0.5f,10f);
			// Later cards start stacked 0.02 apart near the left edge, each with its own depth z
			// 10 - i.
			if(i>0)
				stages[i].transform.position = new Vector3(0.02f*i,0.5f,10f-(i));
			stages[i].enabled 		= true;	  
		}
		setting.pixelInset		 = new Rect(-small/12,-small/12,small/6,small/6);
	}//End
	
	void Update () {
		if(phase==0){
			startGroupGetInput();
			// Clamped to exactly -9 because startGroupGetInput accepts taps only at that z.
			if(Ani.transform.position.z > -9f)
			{
				Ani.transform.position = new Vector3(Ani.transform.position.x,Ani.transform.position.y,Ani.transform.position.z-0.1f);
				
			}else
				Ani.transform.position = new Vector3(Ani.transform.position.x,Ani.transform.position.y,-9f);
		}
		if(phase==1){
			// count grows 0.1 per frame, not per second, so the delay before swapMode switches on
			// (count above 1) depends on frame rate; count stops near 1.6, so this fires only
			// once.
			if(count < 1.6f)//1.6 is for wait swap 
			{count+=0.1f;}
			if(count >1f&&count<1.5f){
				//wait 1 second for rotation and swap mode
				swapMode=true;
			}
			//按照畫面虛擬 代入數字
			if(mode == 1)
			{
				mode1Input();
				if(swapMode)
				{
					swap();
				}
			}
			//按照畫面虛擬 代入數字
			if(mode ==2)
			{
				// stagesBg needs an entry for every stage, since the background follows
				// currentStage each frame.
				Bg.texture = stagesBg[currentStage];
				updatePos();
				getInput();
				displayNum();
			}
			if(totalStars[0]<54)
			{stages[1].texture = locked;}
			else{
				stages[1].texture = unlocked;}
		}
	}//END OF UPDATE

	public void displayNum()
	{
		leaf.enabled = true;
		NumAll.SetActive(true);
		NumAll.GetComponent<tk2dTextMesh>().text 
		= 
		""
		+ (totalStars[0]+totalStars[1])
		+"/"
		+(maxStars[0]+maxStars[1]);
		NumAll.GetComponent<tk2dTextMesh>().Commit ();
		
		
		// Num is hidden for stages past the two series and while the cards are sliding.
		if(currentStage<2){
		Num.GetComponent<tk2dTextMesh>().text 
		= 
		""
		+ totalStars[currentStage]
		+"/"
		+maxStars[currentStage];
		Num.GetComponent<tk2dTextMesh>().Commit ();
		if(!swaping)Num.SetActive(true);else Num.SetActive(false);		
		}else{
			Num.SetActive(false);
		}	
	}

	//Countdown for swap mode
	//wait for main-menu select/enter the game 
	public void mode1Input()
	{
			// Starts the swap on a tap released over the first card while it is current, or on the
			// up key.
			foreach(var t in Input.touches)
			{
				if(t.phase == TouchPhase.Ended)
					if(stages[0].HitTest(t.position)&&currentStage==0){
						swapMode = true;
					}
			}				
			if(Input.GetKeyUp("up")){
				swapMode=true;}
	}
	public void swap(){
		//change level
		if(stages[1].transform.position.x<1){
			for(int i = 0; i < stages.Length ; i ++)
			{
				if(i==0 && stages[0].transform.position.x<0.5f)
					stages[0].transform.position = new Vector3(stages[i].transform.position.x+(i+1f)/100,0.5f,stages[i].transform.position.z);
				else if(i ==1 && stages[i].transform.position.x+(i+1f)/100 >= 1)
					stages[1].transform.position = new Vector3(1,0.5f,stages[i].transform.position.z);
				else
					stages[i].transform.position = new Vector3(stages[i].transform.position.x+(i+1f)/100,0.5f,stages[i].transform.position.z);
				
			}
		}else{//end change level

			//reset position
			if(currentStage-1 >= 0)
				stages[currentStage-1].transform.position = new Vector3(0f,0.5f,stages[currentStage-1].transform.position.z);
			// Centre the current card at 0.5 with its neighbours at 0 and 1, then park cards from
			// index 2 at 1.5 off the right edge and hide those more than one past currentStage.
			stages[currentStage].transform.position = new Vector3(0.5f,0.5f,stages[currentStage].transform.position.z);
			if(currentStage+1 < stages.Length)
				stages[currentStage+1].transform.position = new Vector3(1f,0.5f,stages[currentStage+1].transform.position.z);		
			for(int i = 2; i < stages.Length ; i++){
				stages[i].transform.position = new Vector3(1.5f,0.5f,stages[i].transform.position.z);
				if(i> currentStage+1){
					stages[i].enabled = false;
				}
			}
			//end reposition
			mode = 2;
			// Clearing swapMode and switching to mode 2 hands the cards over to updatePos.
			swapMode = false;
		}
	}
	public void checkSlide()
	{ 	//mobile		
		// Called only from updatePos once the cards have settled, so a swipe cannot start a move
		// mid-slide; a moved touch of over 30 pixels per frame to the right goes back one stage,
		// and one to the left goes forward one.
		foreach (var t in Input.touches) {
			if(t.phase == TouchPhase.Moved)
			{
				Vector2 speed = t.deltaPosition;
				if(speed.x > 30)
				{
					if(currentStage -1 >= 0)
					{
                        if (Camera.main.GetComponent<GameManager>().getEffectOn())
                            Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1);
						// The card two back is enabled just off the left edge at -0.5 so updatePos
						// can slide it in.
						if(currentStage - 2>=0){
							stages[currentStage - 2].enabled = true;
							stages[currentStage - 2].transform.position = new Vector2(-0.5f,0.5f);
						}
						currentStage--;
					}
				}
				if(speed.x < -30)
				{
					if(currentStage +1 < stages.Length)
					{
                        if (Camera.main.GetComponent<GameManager>().getEffectOn())
                            Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1);                            
						if(currentStage + 2 < stages.Length){
							stages[currentStage + 2].enabled = true;
							stages[currentStage + 2].transform.position = new Vector2(1.5f,0.5f);
						}
						currentStage++;
					}
				}
			}
		}//End for touch

		//pc
			if(Input.GetKeyUp("left")){
				// The left key advances like a left swipe, and the right key goes back.
				if(currentStage +1 < stages.Length)
				{
                    if (Camera.main.GetComponent<GameManager>().getEffectOn())
                        Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1);
					if(currentStage + 2 < stages.Length){
						stages[currentStage + 2].enabled = true;
						stages[currentStage + 2].transform.position = new Vector2(1.5f,0.5f);
					}
					currentStage++;
				}
			}else if(Input.GetKeyUp ("right"))
			{
				if(currentStage -1 >= 0)
				{
                    if (Camera.main.GetComponent<GameManager>().getEffectOn())
                        Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.flip, 1);
					if(currentStage - 2>=0){
						stages[currentStage - 2].enabled = true;
						stages[currentStage - 2].transform.position = new Vector2(-0.5f,0.5f);
					}
					currentStage--;
				}
			}
		//end pc

	}

	//slide the stages continually to preset location
	public void updatePos()
	{
		//slide right
		if(stages[currentStage].transform.position.x>=0.525f)
		{
			// The current card is right of centre, so it and its neighbours step 0.025 left per
			// frame; after checkSlide advances, the new card starts at 1 and needs about 19 steps
			// to reach 0.525.
			swaping = true;
			if(currentStage +1 < stages.Length){
				stages[currentStage+1].transform.position = new Vector2(
				stages[currentStage+1].transform.position.x-0.025f,
				0.5f);}
			stages[currentStage].transform.position = new Vector2(
			stages[currentStage].transform.position.x-0.025f,
			0.5f);
			if(currentStage -1 >= 0){
				stages[currentStage -1].transform.position = new Vector2(
				stages[currentStage -1].transform.position.x-0.025f,
				0.5f);}
			if(currentStage -2 >= 0){
				stages[currentStage -2].transform.position = new Vector2(
				stages[currentStage -2].transform.position.x-0.025f,
				0.5f);}
			//slide left;
		}else if(stages[currentStage].transform.position.x <= 0.475f)
		{
			swaping=true;
			if(currentStage +2 < stages.Length){
				stages[currentStage+2].transform.position = new Vector2(
				stages[currentStage+2].transform.position.x+0.025f,
				0.5f);}
			if(currentStage +1 < stages.Length){
				stages[currentStage+1].transform.position = new Vector2(
				stages[currentStage+1].transform.position.x+0.025f,
				0.5f);}
			stages[currentStage].transform.position = new Vector2(
			stages[currentStage].transform.position.x+0.025f,
			0.5f);

			if(currentStage -1 >= 0){
				stages[currentStage -1].transform.position = new Vector2(
				stages[currentStage -1].transform.position.x+0.025f,
				0.5f);}
		}else if(stages[currentStage].transform.position.x > 0.475f)
		{
			// The band from 0.475 to 0.525 is twice the 0.025 step wide, so a moving card always
			// lands inside it instead of jumping over.
			if(stages[currentStage].transform.position.x < 0.525f)
			{
				swaping=false;
			//reset position
				if(currentStage -1 >= 0)
					stages[currentStage-1].transform.position = new Vector2(0f,0.5f);
				stages[currentStage].transform.position = new Vector2(0.5f,0.5f);
				if(currentStage+1 < stages.Length)
					stages[currentStage+1].transform.position = new Vector2(1f,0.5f);
				if(stages[currentStage].transform.position.x == 0.5f)
				{
					if(currentStage +2 < stages.Length)
						stages[currentStage +2].enabled = false;
					if(currentStage -2 >= 0)
						stages[currentStage-2].enabled = false;
				// Input is read only now, after snapping the cards and hiding those two away.
				checkSlide();//enable check slide
				}//end reset
				}

		}	
	}// update position End

	
	/// <summary>
	/// A tap loads a series only when its card is current, since the cards overlap; the series
	/// index goes to GameManager before scene 1 loads, Desert also needs 54 Forest stars, and a tap
	/// on the third card has no effect.
	/// </summary>
	public void getInput()
	{	
		
			foreach(var t in Input.touches)
			{
				if(t.phase == TouchPhase.Ended)
				{
					if(stages[0].HitTest(t.position) && currentStage == 0)
					{
                        if (Camera.main.GetComponent<GameManager>().getEffectOn())
                            Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.selecting, 1);
						Camera.main.GetComponent<GameManager>().setSery(0);
						Application.LoadLevel(1);
					}

					if(stages[1].HitTest(t.position) && currentStage == 1 && totalStars[0] >= 54)
					{
                        if (Camera.main.GetComponent<GameManager>().getEffectOn())
                            Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.selecting, 1);
						Camera.main.GetComponent<GameManager>().setSery(1);
						Application.LoadLevel(1);
					
					}
					if(stages[2].HitTest(t.position) && currentStage == 2)
					{				
					}				
					if(selectGroup.activeSelf){
						if(setting.HitTest(t.position))
					{
						Application.LoadLevel (74);
					}
					}
				}//End phase ended
			}//End check
			

			//PC test level -- enter forest
			if(Input.GetKeyUp (KeyCode.A)){
				Camera.main.GetComponent<GameManager>().setSery(0);
				Application.LoadLevel(1);
			}
	}//End getImput

	/// <summary>
	/// A tap leaves the title only once Ani is at z -9, and then hides the banner and clears
	/// startGame; space changes phase without doing either.
	/// </summary>
	public void startGroupGetInput(){
			foreach(var t in Input.touches)
			{
				if(t.phase == TouchPhase.Ended)
				{
					if( Ani.transform.position.z == -9f)
					{//prevent already on screen and no clickable bug
					AdBannerObserver.OnQuit();//hide admob
					phase =1;
						startGame = false;
					selectGroup.SetActive (true);}
				}
			}
			
			
			if(Input.GetKeyUp ("space")){
					phase =1;
					selectGroup.SetActive (true);
			}		
	}
}//Main Menu Class
