/*
 * Draws Option Menu and In Game Menu buttons from OnGUI; a press swaps this component for the
 * chosen menu, and the constructor records MAINMENU as the shared location.
 */
using UnityEngine;

public class MainMenu : Menu {
	
	public MainMenu()
	{	
		display = true;
		currentLocation = (int)LOCATION.MAINMENU;
	}
	
	public override void Display()
	{
		if(GUI.Button(new Rect(10, 10, 150, 40), "Option Menu"))
		{
			gameObject.AddComponent("OptionMenu");
			Destroy(this);
		}
		
		if(GUI.Button(new Rect(10, 70, 150, 40), "In Game Menu"))
		{
			gameObject.AddComponent("InGameMenu");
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
