// Stand-in for the XML parser script the config loaders use. Parsing is System.Xml's; a path such as
// "roots>0>child" walks it: a name picks the child elements with that tag, a number one of a list,
// and "@attr" an attribute.
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class XMLParser
{
	/// <summary>The root node of the document; its children are the document's top element.</summary>
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(content);
		return new XMLNode(doc);
	}
}

public class XMLNode
{
	readonly XmlNode node;

	public XMLNode(XmlNode node) { this.node = node; }

	XMLNodeList Children(string tag)
	{
		XMLNodeList list = new XMLNodeList();
		foreach (XmlNode child in node.ChildNodes)
			if (child is XmlElement && child.Name == tag) list.Add(new XMLNode(child));
		return list;
	}

	object Walk(string path)
	{
		object cur = this;
		foreach (string step in path.Split('>'))
		{
			int index;
			if (cur is XMLNodeList list && int.TryParse(step, out index))
				cur = index >= 0 && index < list.Count ? list[index] : null;
			else if (cur is XMLNode n && step.StartsWith("@"))
				cur = (n.node as XmlElement)?.GetAttributeNode(step.Substring(1))?.Value;
			else if (cur is XMLNode n2)
				cur = n2.Children(step);
			else
				cur = null;
			if (cur == null) return null;
		}
		return cur;
	}

	public XMLNodeList GetNodeList(string path) { return Walk(path) as XMLNodeList; }
	/// <summary>The attribute the path ends in, or null.</summary>
	public string GetValue(string path) { return Walk(path) as string; }

	public int GetIntValue(string path)
	{
		int v;
		return int.TryParse(GetValue(path), out v) ? v : 0;
	}

	public uint GetUintValue(string path)
	{
		uint v;
		return uint.TryParse(GetValue(path), out v) ? v : 0;
	}
}

public class XMLNodeList : List<XMLNode> { }
