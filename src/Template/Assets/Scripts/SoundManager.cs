using UnityEngine;

public class SoundManager : MonoBehaviour {
	public bool switchSound;
	public AudioClip arrow;
	public AudioClip collect;
	public AudioClip flip;
	public AudioClip gate;
	public AudioClip lose;
	public AudioClip pboard;
	public AudioClip maleDie;
	public AudioClip femaleDie;
	public AudioClip kiss;
	public AudioClip move;
	public AudioClip rollingstone;
	public AudioClip selecting;
	public AudioClip sickle;
	public AudioClip spike;
	public AudioClip star1;
	public AudioClip star2;
	public AudioClip star3;
	public AudioClip tele;
	public AudioClip win;
	
	// Use this for initialization
	void Start () {
		gameObject.transform.position = Camera.main.transform.position;	// move the object to the same position as the camera
		setSwitchSound();
	}
	
	//PlaySoundEffect play the given sound with given volume
	public void PlaySoundEffect(AudioClip sound, float volume)
	{
		// While switchSound is false, calls are dropped silently.
		if(switchSound)
		{
			audio.volume = volume;
			audio.PlayOneShot(sound);
		}
	}
	
	//StopAllSound() stop all the sound
	public void StopAllSound()
	{
		audio.Stop();
	}
	
	public void setSwitchSound()
	{
		// This toggles rather than sets. Start calls it once, turning an inspector value of false
		// into true, and any further call flips it back.
		switchSound = !switchSound;
	}
	
	public bool getSwitchSound()
	{
		return switchSound;
	}
}
