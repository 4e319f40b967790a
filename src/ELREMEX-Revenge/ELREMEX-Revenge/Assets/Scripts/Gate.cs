/*
 * A gate that flips m_active and plays its ani animation, "active" when switched on and "stoped"
 * when switched off, with the gate sound when the GameManager on Camera.main has effects on. Start
 * marks it as TYPE.GATE, fades its material to 0.2 alpha and sets up pointers; releasing space
 * toggles every gate.
 */
using UnityEngine;

public class Gate : Operate {
	// Use this for initialization
    private bool oneShot;
    public GameObject player1;
	void Start () {
        type = (int)TYPE.GATE;
        this.renderer.material.color = new Color(this.renderer.material.color.r, this.renderer.material.color.g, this.renderer.material.color.b, 0.2f);
		findPointer();
		setPointer();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp("space"))
        {
			setActive();
		}
	}
    public override void setActive()
    {
        if (!oneShot)
        {
            if (Camera.main.GetComponent<GameManager>().getEffectOn()) Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.gate, 1.0f);
            m_active = !m_active;
            if (m_active)
            {
                ani.animation.Play("active");
            }
            if (!m_active)
            {
                ani.animation.Play("stoped");
            }
        }
        else if (oneShot)
        {
            if (Camera.main.GetComponent<GameManager>().getEffectOn()) Camera.main.GetComponent<GameManager>().soundManager.PlaySoundEffect(Camera.main.GetComponent<GameManager>().soundManager.gate, 1.0f);
            if (m_active == true)
            {
                m_active = !m_active;
                if (m_active)
                {
                    ani.animation.Play("active");
                }
                if (!m_active)
                {
                    ani.animation.Play("stoped");
                }
            }
        }
    }
}
