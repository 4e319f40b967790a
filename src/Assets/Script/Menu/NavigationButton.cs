/*
 * Button that stores a target location number and, when touched, only logs it.
 */
using UnityEngine;

public class NavigationButton : Button{

	private int gotoLocation;

	public NavigationButton(Texture2D m_texture, int m_gotoLocation)
	{
		texture = m_texture;
		gotoLocation = m_gotoLocation;
	}

	public override void OnTouch()
	{
		Debug.Log("On Touch: NavigationButton " + gotoLocation);
	}
}
