/*
 * ArrayList of XMLNode, with Pop taking the last item and Push returning the new count.
 */
using System.Collections;

public class XMLNodeList : ArrayList
{
	public XMLNode Pop()
	{
		// On an empty list, the index is -1 and the indexer throws ArgumentOutOfRangeException.
		XMLNode item = (XMLNode)this[base.Count - 1];
		base.Remove(item);

		return item;
	}

	public int Push(XMLNode item)
	{
		base.Add(item);

		return base.Count;
	}
}
