/*
 * Reads a parsed XML tree stored as nested hashtables and lists, following paths split on '>'. A
 * segment that comes right after a list is parsed as a numeric index.
 */
using System.Collections;

public class XMLNode : Hashtable
{
	public XMLNodeList GetNodeList(string path)
	{
		return this.GetObject(path) as XMLNodeList;
	}

	public XMLNode GetNode(string path)
	{
		return this.GetObject(path) as XMLNode;
	}

	public string GetValue(string path)
	{
		return this.GetObject(path) as string;
	}

	private object GetObject(string path)
	{
		string[] strs = path.Split('>');
		XMLNode node = this;
		XMLNodeList nodeList = null;
		bool isList = false;
		// Example: "a>0>b" reads list a, takes element 0, then returns field b; a path ending on a
		// list returns the list itself.
		for (int i = 0; i < strs.Length; i++)
		{
			if (!isList)
			{
				object item = node[strs[i]];
				if (!(item is ArrayList))
				{
					return item;
				}
				else
				{
					nodeList = (XMLNodeList)item;
					isList = true;
				}
			}
			else
			{
				node = (XMLNode)nodeList[int.Parse(strs[i])];
				isList = false;
			}
		}
		if (isList)
		{
			return nodeList;
		}
		else
		{
			return node;
		}
	}
}
