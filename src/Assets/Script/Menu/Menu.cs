/*
 * Base for the menu components: currentLocation is static, so all menus share one value, last
 * written by whichever menu was constructed; subclasses override Display and Goto.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public static int currentLocation = 0;
	protected bool display;

	public Menu()
	{
		
	}

	public Menu(int m_location)
	{
		currentLocation = m_location;
	}
	
	public virtual void Display()
	{
	}

	public virtual void Goto(int m_location)
	{
	}

	public static int getCurrentLocation()
	{
		return currentLocation;
	}

	public bool isDisplay()
	{
		return display;
	}
	
	protected enum LOCATION
	{
		MAINMENU = 0,
		OPTIONMENU= 1,
		INGAMEMENU= 2
	}

}
