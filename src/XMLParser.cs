using System;
using System.Collections;
using System.Xml;

[Serializable]
public class XMLParser
{
	/// <summary>
	/// Gives one Hashtable per element below the document's root, in document order, mapping each
	/// attribute name to its value. An element without attributes gives an empty Hashtable.
	/// </summary>
	public virtual Hashtable[] ParseString (string text)
	{
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml (text);
		XmlNodeList elements = doc.DocumentElement.GetElementsByTagName ("*");
		Hashtable[] result = new Hashtable[elements.Count];
		for (int i=0; i < elements.Count; i++) {
			result [i] = new Hashtable ();
			foreach (XmlAttribute attribute in elements [i].Attributes)
				result [i] [attribute.Name] = attribute.Value;
		}
		return result;
	}
}
