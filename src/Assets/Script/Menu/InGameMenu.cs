/*
 * Immediate-mode menu that draws two buttons from OnGUI while display is set; a press adds the
 * chosen menu component to this object and destroys this one.
 */
using UnityEngine;

public class InGameMenu : Menu {
	
	public InGameMenu()
	{
		display = true;
		currentLocation = (int)LOCATION.INGAMEMENU;
	}
	
	public override void Display()
	{
		if(GUI.Button(new Rect(10, 10, 150, 40), "Main Menu"))
		{
			gameObject.AddComponent("MainMenu");
			Destroy(this);
		}
		
		if(GUI.Button(new Rect(10, 70, 150, 40), "Option Menu"))
		{
			gameObject.AddComponent("OptionMenu");
			Destroy(this);
		}
	}
	
	public override void Goto(int m_location)
	{
		
	}
	
	void OnGUI()
	{
		if(isDisplay())
		{
			Display();
		}
	}
}
