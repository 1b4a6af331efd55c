/*
 * Animates trailing dots on a Text while it is enabled. Every Interval seconds it adds one dot to
 * the captured base text, up to MaxDots, then shows the bare text again.
 */
using UnityEngine;
using UnityEngine.UI;

public class NULoadingLabel : MonoBehaviour 
{
	
	private Text text;

	public float MaxDots = 3;
	public float Interval = 0.33f;

	private int dots;
	private string original_value;
	private float timer;

	// Use this for initialization
	void Start () 
	{
		text = this.gameObject.GetComponent<Text>();
		timer = Interval;
	}

	void Update() 
	{
		if(text.enabled)
		{
			if(timer > Interval)
			{
				timer = 0;
				if(dots == 0)
				{
					// The base text is captured only when dots is zero, so with MaxDots 3 the
					// cycle shows "", ".", "..", "..." and then "" again.
					original_value = text.text;
				}
					
				if(dots == MaxDots)
				{
					dots = 0;
					text.text = original_value;
					
				}else
				{
					dots++;
				}
				text.text = original_value;
				for(int i = 0; i < dots;i++)
				{
					text.text+=".";	
				}
			}else
			{
				timer+=Time.deltaTime;
			}
		}
	}
}
