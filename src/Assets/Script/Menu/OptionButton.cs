/*
 * Button that exposes a private status flag through Status; OnTouch only logs.
 */
using UnityEngine;

public class OptionButton : Button {
	private bool status;

	public OptionButton(Texture2D m_texture)
	{
		texture = m_texture;
	}

	public override void OnTouch()
	{
		Debug.Log("On Touch: OptionButton");
	}

	public bool Status()
	{
		return status;
	}
}
