/*
 * Shows a sequence of textures on this renderer, one at a time, optionally fading each in and out.
 * playlist holds indices into queue. Execute sets a texture, waits for interval or any key,
 * requests the fade-out and advances currentImage. Update animates the fades, starts the next
 * image once playingImage is false, and disables the GUITexture children of "contol" until the
 * list ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowImageHandler : MonoBehaviour {


	public Camera cam;
	public bool fade = true;
	public bool autoPlay = true;
	public float fadeSpeed = 0.1f;
	
	public float interval= 5f;
	public List<Texture2D> queue;

	public bool renderAtTheStart;
	public bool destroyedAtTheEnd;

	bool fadingIn;
	bool fadingOut;

	bool playingImage;
	List<int> playlist;

	int currentImage;
	float lerpAdjustment;
	void Awake(){
		if(!renderAtTheStart){
			renderer.enabled = false;
		}else{
			renderer.enabled = true;
		}
	}

	void loadLanguagePlaylist(){
		int lang = Camera.main.GetComponent<GameManager>().getLang();
		// queue is split into three equal language blocks: 12 textures with lang 1 queue indices
		// 4–7, and a remainder beyond a multiple of three is never used.
		for(int i = lang*(queue.Count/3); i < (lang+1)*(queue.Count/3); i++){
			playlist.Add(i);
		}


	}

	void Start () {
		playlist = new List<int>();
		
		if(autoPlay){
			loadLanguagePlaylist();
		} 
	}

	
	void Update () {

		if(!playingImage){
			// currentImage != 0 keeps an untouched or empty list from ending playback; once all
			// entries have played, the list is cleared and the object is hidden or destroyed.
			if(currentImage != 0 && currentImage == playlist.Count){
				playlist.Clear();
				currentImage = 0;
				disableControl(false);
				if(destroyedAtTheEnd){
					Destroy(gameObject);
				}else{
				renderer.enabled = false;
				}
			}
			if(playlist.Count > 0){
				disableControl(true);
				// Without fade, Execute clears playingImage itself; with fade, a new image waits
				// until the fade-out has finished.
				if (!fade){
					StartCoroutine(Execute(playlist[currentImage]));
				}else if(!fadingOut)
				{
				StartCoroutine(Execute(playlist[currentImage]));
				}
			}
		}else{
	
			if(lerpAdjustment < 1){
				// Climbs toward 1 at fadeSpeed per second, and because Lerp also starts from the
				// current color the fade accelerates; the alpha checks below end it before 1 is
				// reached.
				lerpAdjustment += Time.deltaTime * fadeSpeed;
			}

			if(fadingIn){
				renderer.material.color = Color.Lerp(renderer.material.color, Color.white, lerpAdjustment);
				if(renderer.material.color.a > 0.95){
					renderer.material.color = Color.white;
					fadingIn = false;
				}
			}

			if(fadingOut){
				renderer.material.color = Color.Lerp(renderer.material.color, Color.clear, lerpAdjustment);
				if(renderer.material.color.a < 0.05){
					renderer.material.color = Color.clear;
					fadingOut = false;
					playingImage = false;
				}
			}
		}

	}


	void disableControl(bool disable){
		
		GameObject controls = GameObject.Find("contol");
		foreach(Transform child in controls.transform)
		{
			child.gameObject.GetComponent<GUITexture>().enabled = !disable;
		}



	}

	IEnumerator Execute(int index){
		playingImage = true;


		if(!renderer.enabled){
			renderer.enabled = true;		
		}

		renderer.material.SetTexture("_MainTex", queue[index]);

		if(fade){
			renderer.material.color = Color.clear;
			lerpAdjustment = 0;
			fadingIn = true;
		}

		if(interval > 0){
			yield return new WaitForSeconds(interval);
		}else{



			// An interval of zero or less waits for any key, polled about once per frame.
			while(true){
				yield return new WaitForSeconds(Time.deltaTime);
				if(Input.anyKey){
					break;
				}
			}

		}

		if(fade){
			// Fade-out begins only after fade-in has finished, so the two flags are never set
			// together.
			while(true){
				if(!fadingIn){

					lerpAdjustment = 0;
					fadingOut = true;

					break;
				}
				yield return new WaitForSeconds(Time.deltaTime);
			}
		}

		currentImage += 1;

		if(!fade){
			playingImage = false;
		}



	}

	public void Playback(int index){
		// Appends to the playlist; with autoPlay off these are the only entries, and Update starts
		// them on the next frame.
		playlist.Add(index);
	}
	
	public void Playback(int[] indexs){

		for (int i = 0; i < indexs.Length; i++){
			playlist.Add(indexs[i]);
		}

	}

}
