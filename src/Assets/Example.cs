using UnityEngine;
using System.Xml;

public class Example : MonoBehaviour {
	// Make sure to attach these Components in the Inspector
	public XmlManager manager;
	
	void Awake () {
		// Replaces the inspector reference with the component on this object. If there is none it
		// is null, and Start skips.
		manager = gameObject.GetComponent<XmlManager>();
	}
	
	void Start () {
		// These examples are static, but it's better to get references 
		// at runtime using GetComponent().  Keeps it flexible.
		if (manager != null && manager.available) {
			// GetNodeList() gets a list of all elements in the specified path
			foreach (XmlNode parent in manager.GetNodeList("level")) {

				// Each child must be an element. A text or comment child fails the foreach cast.
				foreach (XmlElement node in parent)
					Debug.Log (node.Name + ": " + node.InnerText);
			}
		}
	}
}
