/*
 * Base for touchable buttons that hold a texture; subclasses override OnTouch, and Display only
 * logs while the display flag is set.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	protected Texture2D texture;
	protected bool display;

	public Button()
	{
	
	}

	public Button(Texture2D m_texture)
	{
		texture = m_texture;
	}

	public virtual void OnTouch()
	{

	}
	public void Display()
	{
		if(display)
		{
			Debug.Log("Display Button");
		}
	}

	public Texture2D getTexture()
	{
		return texture;
	}
	
	public void setTexture(Texture2D m_texture)
	{
		texture = m_texture;
	}
}
