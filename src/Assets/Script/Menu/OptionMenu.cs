using UnityEngine;

/// <summary>
/// Uses the same swap pattern as the other menus: its buttons replace this component with MainMenu
/// or InGameMenu, and constructing it sets the shared location to OPTIONMENU.
/// </summary>
public class OptionMenu : Menu {

	public OptionMenu()
	{
		display = true;
		currentLocation = (int)LOCATION.OPTIONMENU;
	}
	
	public override void Display()
	{
		if(GUI.Button(new Rect(10, 10, 150, 40), "Main Menu"))
		{
			gameObject.AddComponent("MainMenu");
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
