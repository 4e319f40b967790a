/*
 * A pressure plate worked by rolling stones: a RollingStone entering or leaving its trigger, or
 * forCom when a stone breaks on it, sets com and calls Action, which does nothing unless
 * controlable, else calls targetsActive and setActive and, with effects on, plays the pboard
 * sound.
 */
using UnityEngine;

public class pBoard : Switch {

	//有滾石壓在板上
	public bool com;
	void Awake()
    {
        findPointer();
        setPointer();
	}

	void Start ()
    {
        type = (int)TYPE.PPLATE;
        UpdateMaterial();
	}
	public override void Action ()
    {
        if (controlable)
        {
            targetsActive();
            setActive();
            if (Camera.main.GetComponent<GameManager>().getEffectOn()) Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.pboard, 1.0f);
        }
	}

	void OnTriggerEnter(Collider target)
    {
        if (target.GetComponent<RollingStone>() != null)
        {
            com = true;
            Action();
        }
	}

	void OnTriggerExit(Collider target)
    {
        if (target.GetComponent<RollingStone>() != null)
        {
            com = false;
            Action();
        }
	}

	//滾石在板上碎掉
	public void forCom()
    {
        com = false;
        Action();
	}
}
