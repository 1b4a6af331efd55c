// Stand-in for the Unity engine: UnityEngine.UI and UnityEngine.Events (nothing is drawn; the
// host reads what they hold).
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite;
		[SerializeField] float fill = 1f;
		/// <summary>Kept within 0..1, as in Unity.</summary>
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
		public FillMethod fillMethod;
		public int fillOrigin;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class AspectRatioFitter : Behaviour
	{
		public float aspectRatio = 1f;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
		[SerializeField] Image targetImage;
		/// <summary>The Image it tints: the one set, else the one on its own object.</summary>
		public Image image { get => targetImage ? targetImage : GetComponent<Image>(); set => targetImage = value; }
	}
}
