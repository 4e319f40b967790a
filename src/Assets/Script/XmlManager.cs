/*
 * Loads the XML file named fileName from persistent data, first copying it there from
 * StreamingAssets if it is absent. Lookups by tag or by child index are offered, and Save writes
 * changes back. Initialization runs in Awake, so other components can check available and query
 * the document from Start.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;

[Serializable]
public class XmlManager : MonoBehaviour {
	public string fileName = null;
	protected string filePath = null;
	public bool available = false;

	public string WWWavailable;

	protected XmlDocument xmlDoc = null;
	void Awake(){
		Initialization();
	}
	protected void Initialization()
	{
		filePath = Application.persistentDataPath + "/" + fileName + ".xml";
		


		if(System.IO.File.Exists(filePath))
		{
			xmlDoc = new XmlDocument();
			// A null XmlResolver keeps the document from resolving external resources such as DTDs
			// or external entities.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(filePath);
			available = true;
		}
		else
		{

			WWW www = new WWW(Application.streamingAssetsPath + "/" + fileName + ".xml");
			// Busy-waits until the request completes; the bytes are then written to persistent
			// storage, so later runs take the first branch.
			while ( !www.isDone ) {}
			
			System.IO.File.WriteAllBytes(filePath, www.bytes);

			WWWavailable = System.Text.Encoding.UTF8.GetString(www.bytes);
			xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.Load(filePath);
			available = true;

		}


	}
	void OnGUI(){
	}

	//return XmlNode
	public XmlNode GetNodeByIndex(XmlNode node, int index)
	{
		if(xmlDoc == null || node == null)
			return null;
		
		return node.ChildNodes.Item(index);
	}
	//get node of xmldoc
	public XmlNode GetNodeByIndex(string tag, int index)
	{
		if(xmlDoc == null){
			Debug.Log(xmlDoc);
			return null;	
		}
		return xmlDoc.GetElementsByTagName(tag).Item(index);
	}

	//get node list by tag
	public XmlNodeList GetNodeList(string tag)
	{
		if(xmlDoc == null){
			return null;
		}

		return xmlDoc.GetElementsByTagName(tag);
	}
	//get node list by child node
	public XmlNodeList GetNodeList(XmlNode node)
	{
		if(xmlDoc == null || node == null)
			return null;
		
		return node.ChildNodes;
	}
	public XmlElement GetElementByNodeListIndex()
	{
		return null;
	}
	
	public void Save()
	{
		xmlDoc.Save(filePath);
	}
}
