// Stand-in for NGUI (the UI toolkit): the widget, root, popup list, event delegate and
// localization members the game's scripts call.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
	public AspectRatioSource keepAspectRatio;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 1080;
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	EventDelegate(Callback callback) { this.callback = callback; }

	public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate(callback));
	public static void Execute(List<EventDelegate> list) { foreach (var d in list.ToArray()) d.callback(); }
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose value is changing, while its onChange runs.</summary>
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string selection;

	/// <summary>Setting it raises onChange.</summary>
	public string value
	{
		get => selection;
		set
		{
			if (selection == value) return;
			selection = value;
			var previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	public void Clear() => items.Clear();
}

/// <summary>Reads the table Resources/Localization.txt (first line KEY,English,Russian).</summary>
public static class Localization
{
	static string[] header;
	static Dictionary<string, string[]> rows;
	static string currentLanguage;

	static void Load()
	{
		if (rows != null) return;
		rows = new Dictionary<string, string[]>();
		var asset = Resources.Load("Localization") as TextAsset;
		var lines = asset == null ? new string[0] : asset.text.Replace("\r", "").Split('\n').Where(l => l.Length > 0).ToArray();
		header = lines.Length > 0 ? lines[0].Split(',') : new[] { "KEY" };
		foreach (var cells in lines.Skip(1).Select(l => l.Split(',')))
			rows[cells[0]] = cells;
	}

	public static string[] knownLanguages { get { Load(); return header.Skip(1).ToArray(); } }

	public static string language
	{
		get { Load(); return currentLanguage ?? knownLanguages.FirstOrDefault(); }
		set => currentLanguage = value;
	}

	/// <summary>The key's text in the current language; the key itself where the table has none.</summary>
	public static string Get(string key)
	{
		Load();
		int column = System.Array.IndexOf(header, language);
		return key != null && rows.TryGetValue(key, out var cells) && column > 0 && column < cells.Length && cells[column].Length > 0
			? cells[column] : key;
	}
}
