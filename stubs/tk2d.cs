// Stand-in for 2D Toolkit (a Unity add-on that no registry serves): the two components the scripts use.
// 2D Toolkit's UI sends OnClick to a script when its button is tapped: a host does that with SendMessage("OnClick").
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;

	// HOST: the text that Commit() last made the shown one.
	public string shownText { get; private set; }

	public void Commit() { shownText = text; }
}

public class tk2dUIToggleControl : MonoBehaviour
{
	public bool IsOn;
}
