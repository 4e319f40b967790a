/*
 * A Switch whose ani object decides its role. An object named "switch" makes it a lever that
 * crossfades between "up" and "down". One named "TorchEffect" makes it a torch whose effect is
 * hidden while active and shown while inactive. Action runs only when controlable: it activates
 * the targets, calls setActive, plays a sound and updates the lever or torch.
 */
using UnityEngine;

public class LevelSwitch : Switch {
	
	// Use this for initialization
	public GameObject ani;
	void Awake()
    {
        //不是路上的火把
        if (this.name != "Torch_01")
        {
            findPointer();
            setPointer();
        }
	}

	void Start ()
    {
		if(ani != null)
        {
			
			if(ani.name == "switch")
            {
				type = (int)TYPE.LEVEL;
                UpdateMaterial();
			}
            if (ani.name == "TorchEffect")
            {
                type = (int)TYPE.TORCH;
                // A torch that starts active hides its effect and activates its targets at Start,
                // so they match from the first frame.
                if(m_active)
                {
                    ani.SetActive(false);
                    targetsActive();
                }
                else
                {
                    ani.SetActive(true);
                }
            }
		}
	}
	public override void Action ()
    {
        if (controlable)
        {
            if (targets != null)
            {
                targetsActive();
            }
            setActive();
            if (ani != null)
            {
                if (Camera.main.GetComponent<GameManager>().getEffectOn()) Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.selecting, 1.0f);
                if (type == (int)TYPE.LEVEL)
                {
                    // The lever flips only while "up" or "down" is playing; if neither is playing,
                    // its animation is left as it is.
                    if (ani.animation.IsPlaying("up"))
                    {
                        ani.animation.CrossFade("down");
                    }
                    else if (ani.animation.IsPlaying("down"))
                    {
                        ani.animation.CrossFade("up");
                    }
                }
                else if (type == (int)TYPE.TORCH)
                {
                    
                    // m_active is read after setActive, so the torch effect follows the new state.
                    if (m_active)
                    {
                        ani.SetActive(false);

                    }
                    else
                    {
                        ani.SetActive(true);
                    }
                }
            }
        }
	}
}
