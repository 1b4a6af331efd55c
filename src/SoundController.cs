/*
 * Exposes a static instance that plays a background melody on one AudioSource and short sounds
 * over a pool of sources. With isRememberTime, the melody position is saved in PlayerPrefs under
 * the clip name plus "soundTime" on ChangeMelody and OnDestroy. It is restored in Awake and
 * ChangeMelody, and Update keeps time tracking the melody.
 */
using UnityEngine;
using System.Linq;

public class SoundController : MonoBehaviour 
{
	public bool isRememberTime = false;
	public static SoundController instance;
	public AudioSource sourceMainMelody;
	public AudioSource[] masSources;
	public Clip[] clipsMelodys;
	public Clip[] clipsSounds;

	private int iter = 0;
	private float time;

	void Awake()
	{
		// The last SoundController to run Awake becomes the instance.
		instance = this;

		if(isRememberTime)
		{
			time = PlayerPrefs.GetFloat(sourceMainMelody.clip.name + "soundTime");
			sourceMainMelody.time = time;
		}
	}

	void Start () {

	}

	void Update () {

		time = sourceMainMelody.time;
	}

	public void PlayByName(string name)
	{
		Play(name);
	}

	public void Play(string name, float startTime = 0)
	{
		AudioSource source = GetSource();

		// Enumerable.First throws InvalidOperationException when no entry has this name.
		source.clip = clipsSounds.First(m => m.name == name).clip;
		source.time = startTime;

		source.Play();
	}

	private AudioSource GetSource()
	{
		// The index advances only past a busy source, without checking the next one. With three
		// sources all playing and iter at 2, source 0 is returned and restarted with the new clip.
		if (masSources[iter].isPlaying)
		{
			iter++;
			if (iter == masSources.Length)
			{
				iter = 0;
			}
		}

		return masSources[iter];
	}

	void OnDestroy()
	{
		if (isRememberTime)
		{
			PlayerPrefs.SetFloat(sourceMainMelody.clip.name + "soundTime", time);
		}
	}

	public void ChangeMelody(string name)
	{
		if (isRememberTime)
		{
			PlayerPrefs.SetFloat(sourceMainMelody.clip.name + "soundTime", time);
		}

		sourceMainMelody.clip = clipsMelodys.First(m => m.name == name).clip;

		if (isRememberTime)
		{
			time = PlayerPrefs.GetFloat(sourceMainMelody.clip.name + "soundTime");
			sourceMainMelody.time = time;
		}
		sourceMainMelody.Play();
		// Update copies the melody's time back into this field the next frame.
		time = 0;
	}

    public void SetVolumeMelody(float volume)
    {
        sourceMainMelody.volume = volume;
    }

    public void SetVolumeSound(float volume)
    {
        foreach (var audioSource in masSources)
        {
            audioSource.volume = volume;
        }
    }

    public void PlayClip(AudioClip clip, float startTime = 0)
    {
        AudioSource source = GetSource();

        source.clip = clip;
        source.time = startTime;
        source.Play();
    }
}
