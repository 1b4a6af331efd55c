/*
 * Plays a clip loaded by name from Resources Sounds\Monsters through SoundController, unless
 * isProhibition is set.
 */
using UnityEngine;

public class SoundByAnimation : MonoBehaviour 
{

	public bool isProhibition = false;

	public void PlaySound(string name)
	{
		if(isProhibition)
		{
			return;
		}

		AudioClip clip = Resources.Load("Sounds\\Monsters\\"+name) as AudioClip;

		SoundController.instance.PlayClip(clip);
	}

}
