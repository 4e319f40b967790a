/*
 * Picks and loops one background track when the scene starts, choosing the menu, forest or desert
 * clip from the loaded level index. It plays only if the GameManager on the main camera reports
 * music on and the switch flag is set.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

	/*==========Boolean==========*/
	public bool switchBackgroundMusic;

	/*==========AudioClip==========*/
	public AudioClip ACBgmMenu;
	public AudioClip ACBgmForest;
	public AudioClip ACBgmDesert;

	// Use this for initialization
	void Start () {
		// Flips the flag once, so an Inspector value of false becomes true before the first play.
		setSwitchBackgroundMusic ();

		//============If BGMusic is on,music starts=================
		if(Camera.main.GetComponent<GameManager>().getBgOn()){
			//============MainMenu===========
			if (Application.loadedLevel < 2)
				PlayTheBgmMenu (ACBgmMenu,1.0f);

			//============Forest==========
			else if(Application.loadedLevel >= 2 && Application.loadedLevel <=37)
				PlayTheBgmMenu(ACBgmForest,1.0f);

			//============Desert==========
			else if(Application.loadedLevel >= 38 && Application.loadedLevel <=73)
				PlayTheBgmMenu(ACBgmDesert,1.0f);
		}
	}


	/// <summary>
	/// Does nothing while the switch flag is false; otherwise loops the clip at the given volume on
	/// this object's AudioSource.
	/// </summary>
	public void PlayTheBgmMenu(AudioClip backgroundMusic, float volume){
		if (switchBackgroundMusic){
			audio.volume = volume;
			audio.loop = true;
			audio.clip = backgroundMusic;
			audio.Play();
		}
	}

	public void StopAllSound(){
		audio.Stop ();
	}

	public void setSwitchBackgroundMusic(){
		switchBackgroundMusic = !switchBackgroundMusic;
	}

	//===================public method======================
	public bool getSwitchBackgroundMusic(){
		return switchBackgroundMusic;
	}

}
