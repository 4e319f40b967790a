/*
 * Runs one level scene. Update advances the play timer only while unpaused and polls touches and
 * keys for the pause menu and the result screen. LateUpdate starts checking for a win or loss once
 * half a second of play has passed. gameType chooses which objects Start looks up: 0 only the
 * male, 1 also maleCube, 2 both characters and both cubes. When a character dies, the goal is
 * reached or the two characters meet, checkLevel freezes play and calls result, which scores
 * stars, saves them through XmlManager and shows ResultGroup. Static fields are shared by every
 * GameManager, so lang, sery and the sound flags carry over from one loaded scene to the next.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class GameManager : MonoBehaviour {
	/// <summary>
	/// Compared with gameType after a cast to int: Manu is 0, Single 1 and Multi 2. A Manu scene
	/// runs no win or lose checks, because checkLevel only handles Single and Multi.
	/// </summary>
	protected enum TYPE{Manu, Single, Multi};
    public static int lang;
    public int getLang()
    {
        return lang;
    }
    public void setLang(int l)
    {
        lang = l;
    }
    /// <summary>
    /// Both default to true. getEffectOn gates every sound effect here and in Gate and LevelSwitch,
    /// which reach it through Camera.main.
    /// </summary>
    public static bool isBgOn = true;
    public static bool isEffectOn = true;
    
    public int stars;
    public float A, B, C;
    public GUITexture star1, star2, star3;
    public GUITexture Rnext,Rmenu,Rretry;
    /// <summary>
    /// starF is the texture result puts on every star, and starT is the one starOut swaps in.
    /// Because starOut only swaps a star still showing starF, each star lights once.
    /// </summary>
    public Texture starT, starF;
    public GameObject ResultGroup;
    public GameObject secondCam;
    public GameObject clear, fail;
    public bool meet;
    /// <summary>
    /// Static. Update stops the timer while this is true, checkLevel sets it when the level ends,
    /// and resume or the next scene's Awake clears it.
    /// </summary>
    public static bool isPause;
    /// <summary>
    /// After Start this is the scene index minus 2. Adding 2 back gives the scene to load, and the
    /// value also indexes the "stars" nodes in the XML save.
    /// </summary>
    public int nextLevel;
	public static float startTime;
	/// <summary>
	/// Unpaused play time in seconds, summed from Time.deltaTime. OnGUI formats it into
	/// displayTime, and a win copies it into lastTime.
	/// </summary>
	public static float currentTime;
    public static string displayTime;
	public static float lastTime;
    /// <summary>
    /// Static flag that checkLevel sets when a character dies. The three result buttons clear it
    /// with resetFail; otherwise the next scene's LateUpdate and result would still read the level
    /// as failed.
    /// </summary>
    public static bool targetFail;
	public float fpsStart, fpsNow, fps, fpsShow;
	public float resultCount;

    public int gameType;
    //角色位置
    public GameObject male, female, goal;
    public GameObject maleCube, femaleCube;
    public GameObject GUIGroup;
    public GUITexture levelDis, back, pause, restart, resume;
    /// <summary>
    /// Static series number that levelChange reads: series 0 runs up to level index 35 and series 1
    /// up to 71.
    /// </summary>
    public static int sery;
    public int menuLevel;
    public XmlManager manager;
    
	public SoundManager soundManager;
	public BackgroundMusic bgm;
    
    public enum face
    {
        EAST, SOUTH, WEST, NORTH
    }
    
	/// <summary>
	/// The scene must contain objects named exactly SoundManager and BackgroundMusic, or these
	/// lookups return null. manager falls back to the XmlManager on this object when none is
	/// assigned in the inspector.
	/// </summary>
	void Awake()
    {
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
		bgm = GameObject.Find("BackgroundMusic").GetComponent<BackgroundMusic>();
        isPause = false;
        currentTime = 0;
        if (manager == null)
        {
            manager = gameObject.GetComponent<XmlManager>();
        }
	}
    
    public void setSery(int s)
    {
        sery = s;
    }
    public int getSery()
    {
        return sery;
    }

    public bool returnPause()
    {
        return isPause;
    }

	// Use this for initialization
	void Start ()
    {
        meet = false;
        stars = 0;
        Application.targetFrameRate = 60;
        isPause = false;
        setGUI();
        currentTime = 0;
		fpsNow = fpsStart = Time.time;
        // For example, in scene 5 nextLevel becomes 3, and restart or retry load 3 + 2 = 5, the
        // same scene.
        nextLevel = Application.loadedLevel - 2;
        male = GameObject.Find("male 1");
        // female is looked up only in Multi. result treats any non-null female as a two-character
        // win and plays the heart effect and kiss sound.
        if(gameType == (int)TYPE.Multi)  female = GameObject.Find("female 1");
        if (gameType > (int)TYPE.Manu)
        {
            maleCube = GameObject.Find("maleCube");
            if (gameType > (int)TYPE.Single)
            {
                femaleCube = GameObject.Find("femaleCube");
            }
            if (clear != null)
            {
                clear.SetActive(false);
            }
            if (fail != null)
            {
                fail.SetActive(false);
            }
        }
	}

    /// <summary>
    /// Places each button in viewport units (0 to 1) with a square pixelInset centred on that
    /// point, one sixth of the screen height wide. With integer division, a 720-pixel-high screen
    /// gives Rect(-60, -60, 120, 120).
    /// </summary>
    void setGUI()
    {
        if (back != null)
        {
            back.transform.position = new Vector3(0.5f, 0.5f, 2);
            back.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
        }
        if (resume != null)
        {
            resume.transform.position = new Vector3(0.3f, 0.5f, 2);
            resume.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
        }
        if (restart != null)
        {
            restart.transform.position = new Vector3(0.7f, 0.5f, 2);
            restart.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
        }
        if (pause != null)
        {
            pause.transform.position = new Vector3(0.9f, 0.9f, 2);
            pause.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
        }
        if (levelDis != null)
        {
            levelDis.transform.position = new Vector3(0.5f, 0.65f, 2);
            levelDis.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
        }
        if (GUIGroup != null)
        {
            GUIGroup.SetActive(false);
        }
        // When ResultGroup is set, star1, star2, star3, Rnext, Rmenu and Rretry must all be
        // assigned. Only their size is set here; their positions come from the scene.
        if (ResultGroup != null)
        {
            star1.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            star2.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            star3.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            Rnext.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            Rmenu.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            Rretry.pixelInset = new Rect(-Screen.height / 12, -Screen.height / 12, Screen.height / 6, Screen.height / 6);
            ResultGroup.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        // The timer skips paused frames, but pauseCall still runs every frame, so both menus keep
        // answering input.
        if(!isPause)currentTime += Time.deltaTime;
        pauseCall();
	}
	void LateUpdate()
    {
        if(ResultGroup != null)
        {
            // The 0.5 s wait delays the first check. Once result has activated ResultGroup,
            // checkLevel is no longer called, so each outcome is handled once.
            if (currentTime > 0.5f && !ResultGroup.activeSelf)
            {
                checkLevel();
            }
            // A new starOut coroutine starts on every frame the won result screen is up. Since a
            // coroutine only lights a star still showing starF, the first one to reach each step
            // lights it and plays its sound, and the later ones do nothing.
            if (ResultGroup.activeSelf && !getFail())
            {
                resultUpdate();
            }
        }
    }
    /// <summary>
    /// Reacts only to touches in the Ended phase. The open pause menu takes priority, then the
    /// result screen, then the pause button. The keyboard checks below mirror the pause menu but
    /// play no sound and make no ad calls.
    /// </summary>
    public void pauseCall()
    {
        foreach(Touch tap in Input.touches)
        {
		    if(tap.phase == TouchPhase.Ended)
            {
                 if(GUIGroup != null && GUIGroup.activeSelf)
                 {
			         if(back != null && back.enabled && back.HitTest(tap.position))
			         {
				        if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);
                        AdBannerObserver.OnQuit();
                        // Before the scene is left, resetCubeID is called on the Cube of the first
                        // entry in the male Character's arr, as Goal does at the goal. arr must
                        // therefore hold a Cube at index 0.
                        male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                        Application.LoadLevel(menuLevel);
			         }
			         if(restart != null && restart.enabled && restart.HitTest(tap.position))
			         {
                        if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);
                        AdBannerObserver.OnQuit();
                        male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                        Application.LoadLevel(nextLevel + 2);
			         }
			         if(resume != null && resume.enabled && resume.HitTest(tap.position))
			         {
                        if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);
                        AdBannerObserver.OnQuit();
				        isPause = false;
                        GUIGroup.SetActive(false);
			         }
                 }
                 else if(ResultGroup != null && ResultGroup.activeSelf)
                 {
                     // levelChange moves nextLevel forward, so the following scene loads. For
                     // example, in sery 0 at level 35 the value wraps to -1, and scene 1 is
                     // loaded.
                     if (Rnext.enabled && Rnext.HitTest(tap.position))
                     {
                         if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);
                         levelChange();
                         resetFail();
                         male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                         Application.LoadLevel(nextLevel + 2);
                         isPause = false;
                     }
                     if (Rretry.enabled && Rretry.HitTest(tap.position))
                     {
                         if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);
                         resetFail();
                         male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                         Application.LoadLevel(nextLevel + 2);
                         isPause = false;
                     }
                     if (Rmenu.HitTest(tap.position))
                     {
                         if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);

                         resetFail();
                         Application.LoadLevel(menuLevel);
                         isPause = false;
                     }
                 }
                 else if (pause != null && !ResultGroup.activeSelf && !GUIGroup.activeSelf && pause.HitTest(tap.position))
                 {
                     if (isEffectOn) soundManager.PlaySoundEffect(soundManager.selecting, 1.0f);

                     // On scenes with index above 1, opening the pause menu also starts the
                     // AdBannerObserver banner, which resume, back and restart close with OnQuit.
                     if (Application.loadedLevel > 1)
                     {
                         AdBannerObserver.Initialize("YOUR_AD_PUBLISHER_ID", "test_device_code_here", 2f);
                     }
                     isPause = true;
                     GUIGroup.SetActive(true);  
			     }
            }
        }
        if (GUIGroup != null && GUIGroup.activeSelf)
        {
            if (back != null && back.enabled && Input.GetKeyUp(KeyCode.E))
            {
                male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                Application.LoadLevel(menuLevel);
            }
            if (restart != null && restart.enabled && Input.GetKeyUp(KeyCode.R))
            {
                male.GetComponent<Character>().arr[0].GetComponent<Cube>().resetCubeID();
                Application.LoadLevel(nextLevel + 2);
            }
            if (resume != null && resume.enabled && Input.GetKeyUp(KeyCode.W))
            {
                isPause = false;
                GUIGroup.SetActive(false);
            }
        }
        else if (pause != null && !GUIGroup.activeSelf && Input.GetKeyUp(KeyCode.Q))
        {
            isPause = true;
            GUIGroup.SetActive(true);
        }
    }
    #region framecounter
	/// <summary>
	/// Counts calls since fpsStart. The first call at least one second later counts itself, copies
	/// the total to fpsShow and starts a new window. At a steady 60 calls a second, the calls up to
	/// 59/60 s give 59, and the call at 1.0 s makes fpsShow about 60.
	/// </summary>
	public void fpsCounter()
    {
		fpsNow = Time.time;
		if(fpsNow - fpsStart < 1f)
        {
			fps ++;
		}
		if(fpsNow - fpsStart >= 1f )
		{
			fps ++;
			fpsShow = fps;
			fpsStart = fpsNow;
			fps = 0;
        }
	}
    #endregion

    #region level change
	public void setLevel(int l)
    {
		nextLevel = l;
	}
	
	public bool getFail()
    {
		return targetFail;
	}
    public void resetFail()
    {
        targetFail = false;
    }
    #region camera move
    /// <summary>
    /// Puts secondCam midway between male and female, 1 unit above the male, facing the given
    /// character's yaw plus 270 degrees. disX and disZ are the absolute gaps on each axis. When the
    /// gap on an axis is under 0.5, the camera shifts 2 units along that axis: +2 on x for a yaw of
    /// exactly 0, +2 on z for a yaw of exactly 270, and -2 otherwise. For example, x 3 and 3.2 with
    /// yaw 0 give a camera x of 3.1 + 2 = 5.1.
    /// </summary>
    public void setCamPositionMulti(GameObject chara)
    {
        
        float disX = 0;
        float disZ = 0;
        if (male.transform.position.x > female.transform.position.x)
        {
            disX = male.transform.position.x - female.transform.position.x;
        }
        else if (female.transform.position.x > male.transform.position.x)
        {
            disX = female.transform.position.x - male.transform.position.x;
        }
            

        if (male.transform.position.z > female.transform.position.z)
        {
            disZ = male.transform.position.z - female.transform.position.z;
        }
        else if (female.transform.position.z > male.transform.position.z)
        {
            disZ = female.transform.position.z - male.transform.position.z;
        }
        secondCam.transform.position = new Vector3((male.transform.position.x + female.transform.position.x) / 2 + (disX < 0.5f ? chara.transform.rotation.eulerAngles.y == 0 ? 2 : -2 : 0), male.transform.position.y + 1.0f, (male.transform.position.z + female.transform.position.z) / 2 + (disZ < 0.5f ? chara.transform.rotation.eulerAngles.y == 270 ? 2 : -2 : 0));
        secondCam.transform.rotation = Quaternion.Euler(0,chara.transform.rotation.eulerAngles.y, 0);
        secondCam.transform.Rotate(0, 270, 0);
    }

    #endregion

    #region check character till before level changed
	/// <summary>
	/// Each branch is tested in order. In Single, the male's death comes before the goal's end
	/// flag; in Multi, the male's death, then the female's, then the meetings, so a death in the
	/// same frame as a meeting counts as a loss. Every outcome snaps the affected characters onto
	/// their cubes 0.5 above, pauses play, places secondCam and calls result. Only loss paths set
	/// targetFail, and only win paths copy currentTime to lastTime.
	/// </summary>
	public void checkLevel()
    {
		if(gameType == (int)TYPE.Single)
        {
			if(male.GetComponent<Character>().died)
            {
				male.transform.position = new Vector3(maleCube.transform.position.x, maleCube.transform.position.y + 0.5f, maleCube.transform.position.z);
				male.transform.rotation = Quaternion.Euler(0,90,0);
                if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.maleDie, 1.0f);
                targetFail = true;
                isPause = true;
                secondCam.transform.position = new Vector3(-998, 1, -1000);
                secondCam.transform.rotation = Quaternion.Euler(0, 270, 0);
                male.animation.CrossFade("Dead");
                result();
			}
			else if(goal.GetComponent<Goal>().end)
            {
				male.transform.position = new Vector3(maleCube.transform.position.x, maleCube.transform.position.y + 0.5f, maleCube.transform.position.z);
				male.transform.rotation = Quaternion.Euler(0,90,0);
                meet = true;
				lastTime = currentTime;
                isPause = true;
                secondCam.transform.position = new Vector3(-998.5f, 1.25f, -1000);
                secondCam.transform.rotation = Quaternion.Euler(0, 270, 0);
                result();
			}
		}
        else if (gameType == (int)TYPE.Multi)
        {
			if(male.GetComponent<Character>().died)
            {
				male.transform.position = new Vector3(maleCube.transform.position.x, maleCube.transform.position.y + 0.5f, maleCube.transform.position.z);
				male.transform.rotation = Quaternion.Euler(0,90,0);
                if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.maleDie, 1.0f);
                targetFail = true;
                isPause = true;
                secondCam.transform.position = new Vector3(-998, 1, -1000);
                secondCam.transform.rotation = Quaternion.Euler(0, 270, 0);
                male.animation.CrossFade("Dead");
                result();
			}
			else if(female.GetComponent<Character>().died)
            {
				female.transform.position = new Vector3(femaleCube.transform.position.x, femaleCube.transform.position.y + 0.5f, femaleCube.transform.position.z);
				female.transform.rotation = Quaternion.Euler(0,270,0);
                if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.femaleDie, 1.0f);
                targetFail = true;
                isPause = true;
                secondCam.transform.position = new Vector3(-1001, 1, -1000);
                secondCam.transform.rotation = Quaternion.Euler(0, 90, 0);
                female.animation.CrossFade("Dead");
                result();
			}
			else if(male.GetComponent<Character>().nextCube == female.GetComponent<Character>().nextCube && male.GetComponent<Character>().nextCube == female.GetComponent<Character>().currentCube)
            {
                meet = true;
				male.GetComponent<Character>().nextCube = male.GetComponent<Character>().currentCube;
				female.GetComponent<Character>().nextCube = female.GetComponent<Character>().currentCube;
				female.transform.rotation = Quaternion.Euler(0,male.transform.localEulerAngles.y + 180,0);
				
				male.transform.position = new Vector3(maleCube.transform.position.x, maleCube.transform.position.y + 0.5f, maleCube.transform.position.z);
				male.transform.rotation = Quaternion.Euler(0,90,0);
				female.transform.position = new Vector3(femaleCube.transform.position.x, femaleCube.transform.position.y + 0.5f, femaleCube.transform.position.z);
				female.transform.rotation = Quaternion.Euler(0,270,0);
				lastTime = currentTime;
                isPause = true;
                setCamPositionMulti(male);
                result();
			}
			else if(female.GetComponent<Character>().nextCube == male.GetComponent<Character>().nextCube && female.GetComponent<Character>().nextCube == male.GetComponent<Character>().currentCube)
            {
                meet = true;
				male.GetComponent<Character>().nextCube = male.GetComponent<Character>().currentCube;
				female.GetComponent<Character>().nextCube = female.GetComponent<Character>().currentCube;
				male.transform.rotation = Quaternion.Euler(0,female.transform.localEulerAngles.y + 180,0);
				
				male.transform.position = new Vector3(maleCube.transform.position.x, maleCube.transform.position.y + 0.5f, maleCube.transform.position.z);
				male.transform.rotation = Quaternion.Euler(0,90,0);
				female.transform.position = new Vector3(femaleCube.transform.position.x, femaleCube.transform.position.y + 0.5f, femaleCube.transform.position.z);
				female.transform.rotation = Quaternion.Euler(0,270,0);
				lastTime = currentTime;
                isPause = true;
                setCamPositionMulti(female);
                result();
			}
		}
	}
    #endregion
    #region result
    void resultUpdate()
    {
        StartCoroutine(starOut());
    }
    IEnumerator starOut()
    {
        yield return new WaitForSeconds(1.0f);
        if(stars >= 1 && star1.texture == starF)
        {
            if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.star1, 1.0f);
            star1.texture = starT;
        }
        yield return new WaitForSeconds(0.5f);
        if(stars >= 2 && star2.texture == starF)
        {
            if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.star2, 1.0f);
            star2.texture = starT;
        }
		
        yield return new WaitForSeconds(0.5f);
        if(stars >= 3 && star3.texture == starF)
        {
            if(getEffectOn())	soundManager.PlaySoundEffect(soundManager.star3, 1.0f);
            star3.texture = starT;
        }

    }
    


    /// <summary>
    /// Every object tagged Deadly that has a RollingStone gets resetBreak and is destroyed 0.1 s
    /// later. Tagged objects without a RollingStone stay.
    /// </summary>
    void OnDestroyObjectWhenEnd()
    {
        if(GameObject.FindGameObjectsWithTag("Deadly").Length != 0)
        {
            GameObject[] rollingStone = GameObject.FindGameObjectsWithTag("Deadly");
            foreach(GameObject g in rollingStone)
            {
                if(g.GetComponent<RollingStone>() != null)
                {
                    g.GetComponent<RollingStone>().resetBreak();
                    Destroy(g, 0.1f);
                }
            }
        }
    }
    IEnumerator callAd()
    {
        if (Application.loadedLevel > 1)
        {
              AdBannerObserver.Initialize("YOUR_AD_PUBLISHER_ID", "test_device_code_here", 2f);
        }
        yield return new WaitForSeconds(2.0f);
        AdBannerObserver.OnQuit();
    }
    /// <summary>
    /// On a win, spawns the PSHeart prefab from Resources at height 1 between two characters, then
    /// rates lastTime into stars. The "stars" node for nextLevel must exist with integer text, and
    /// it is only overwritten by a higher count: a saved 2 becomes 3, but stays 2 after a one-star
    /// run.
    /// </summary>
    public void result()
    {
        if (!getFail())
        {
            clear.SetActive(true);
        }
        else if (getFail())
        {
            fail.SetActive(true);
        }
        StartCoroutine(callAd());
        OnDestroyObjectWhenEnd();
        if (female != null && !getFail())
        {
            Vector3 spawnPos = new Vector3((male.transform.position.x + female.transform.position.x) / 2, 1, (male.transform.position.z + female.transform.position.z) / 2);
            Instantiate(Resources.Load("PSHeart"), spawnPos, Quaternion.Euler(-90,0,0));
        }
        if (!getFail())
        {
            if (getEffectOn())
            {
                if (female != null)
                {
                    soundManager.PlaySoundEffect(soundManager.kiss, 1.0f);
                }
                else
                {
                    soundManager.PlaySoundEffect(soundManager.win, 1.0f);
                }
            }
            stars = Result.rate(lastTime, A, B, C);
            if (manager != null && manager.available)
            {
                XmlNode starsNode = manager.GetNodeByIndex("stars", nextLevel);
                if (int.Parse(starsNode.InnerText) < this.stars)
                {
                    starsNode.InnerText = "" + this.stars.ToString();
                    manager.Save();
                }
                // If the following level's node is not null and its text is exactly -1, it is set
                // to 0.
                starsNode = manager.GetNodeByIndex("stars", nextLevel + 1);
                if (starsNode != null && starsNode.InnerText == "-1")
                {
                    starsNode.InnerText = "" + 0;
                    manager.Save();
                }
            }
        }
        else
        {
            if (getEffectOn())	soundManager.PlaySoundEffect(soundManager.lose, 1.0f);
        }
        // Every star is reset to starF so starOut can light them. The pause button and the male's
        // four direction buttons are disabled while the result shows, and Rnext is also disabled
        // after a loss.
        ResultGroup.SetActive(true);
        star1.texture = starF;
        star2.texture = starF;
        star3.texture = starF;
        if (getFail())
        {
            Rnext.enabled = false;
        }
        pause.enabled = false;
        male.GetComponent<Character>().upBtn.enabled = false;
        male.GetComponent<Character>().downBtn.enabled = false;
        male.GetComponent<Character>().leftBtn.enabled = false;
        male.GetComponent<Character>().rightBtn.enabled = false;
    }
    #endregion
    #region GUI
	/// <summary>
	/// Formats currentTime as minutes, seconds and hundredths. For example, 75.437 s gives 1, 15
	/// and (int)7543.7 % 100 = 43, which makes "01:15:43". Minutes are not capped, so 6000 s shows
	/// "100:00:00".
	/// </summary>
	public void OnGUI()
    {
		int min	= (int)currentTime / 60;
		int sec = (int)currentTime % 60;
		int cent = (int)(currentTime * 100) % 100;
		displayTime = string.Format("{0:00}:{1:00}:{2:00}", min, sec, cent);
	}
    #endregion
    #endregion
    #region level system
    public int nowLevel()
    {
        return nextLevel;
    }
    /// <summary>
    /// Past the last index of the series (35 for sery 0, 71 for sery 1), nextLevel becomes -1; any
    /// other sery has no cap. Callers add 2, so -1 loads scene 1.
    /// </summary>
    public void levelChange()
    {
        nextLevel ++;
        if (sery == 0)
        {
            if (nextLevel > 35)
                nextLevel = -1;
        }
        else if (sery == 1)
        {
            if (nextLevel > 71)
                nextLevel = -1;
        }
    }
    #endregion
    #region for timer
    /// <summary>
    /// startTime is set here, but getTime returns lastTime, the play time recorded at the last win.
    /// </summary>
    public void resetTime()
    {
        startTime = Time.time;
    }
    public float getTime()
    {
        return lastTime;
    }
    #endregion

    #region option
    public void setBg(bool bg)
    {
        isBgOn = bg;
    }
    public void setEffect(bool eff)
    {
        isEffectOn = eff;
    }
    public bool getBgOn()
    {
        return isBgOn;
    }
    public bool getEffectOn()
    {
        return isEffectOn;
    }
    #endregion
}
