/*
 * Plays the sibling AudioSource at start, optionally after a delay. It keeps the source's volume
 * and enabled flag in step with UserSettings events. Update pauses it in NGameMenu Pause, Loss or
 * Win states per the Mute flags, and resumes it once the state is Menu again. With CustomLoop,
 * every pass picks a random LoopSounds clip and schedules the next Play through Invoke, so Stop
 * and Pause cancel those pending calls. needToContinue carries what Pause interrupted over to
 * Resume.
 */
using UnityEngine;

/// <summary>
/// Monitors NGameMenu state to play/pause audio.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class CustomAudioSource : MonoBehaviour
{
    public float DelayedStart; // For delayed start. Use AutoPlay to make it play
    public bool AutoPlay; // Play automatically
    public bool ForceSpartialBlend = true; // 3D sounds for now
    public bool DestroyOnEnd;

    public bool MuteOnPause = true;
    public bool MuteOnEnd = true;

    [Header("Loop")]
    public bool CustomLoop; // To play a random AudioClip multiple times at an interval
    public float LoopInterval;
    public AudioClip[] LoopSounds;

    private AudioSource source;
    /// <summary>
    /// This is the inspector volume captured at Start, which HandleSoundVolumeChanged scales by
    /// UserSettings.SoundVolume.
    /// </summary>
    private float preferredVolume;
    /// <summary>
    /// Pause sets this when a clip was playing or a loop pass was pending, and only Resume clears
    /// it.
    /// </summary>
    private bool needToContinue;

    void Start()
    {
        source = GetComponent<AudioSource>();
        // If no AudioSource is found, the component destroys itself.
        if (source)
        {
            preferredVolume = source.volume;
            if (ForceSpartialBlend)
            {
                source.spatialBlend = 1;
            }

            Subscribe();

            if (AutoPlay)
            {
                if (DelayedStart > 0)
                {
                    // The disabled source stays silent until Play_Internal enables it after
                    // DelayedStart seconds.
                    source.enabled = false;
                    Invoke("Play_Internal", DelayedStart);
                }
                else
                {
                    Play_Internal();
                }
            }
            else
            {
                // Without AutoPlay, the source stays disabled until Play is called.
                source.enabled = false;
            }
        }
        else
        {
            Destroy(this);
        }
    }

    void OnEnable()
    {
        // Start subscribes the first time; a re-enabled source subscribes again.
        if (source)
        {
            Subscribe();
        }
    }

    void OnDisable()
    {
        // Unsubscribing here keeps the static UserSettings events from calling into a disabled or
        // destroyed component.
        Unsubscribe();
    }

    private void Subscribe()
    {
        UserSettings.SoundVolumeChanged += HandleSoundVolumeChanged;
        UserSettings.SoundChanged += HandleSoundChanged;
    }

    private void HandleSoundVolumeChanged()
    {
        // A preferredVolume of 0.8 with SoundVolume 0.5 gives 0.4.
        source.volume = preferredVolume * UserSettings.SoundVolume;
    }

    private void Unsubscribe()
    {
        UserSettings.SoundChanged -= HandleSoundChanged;
        UserSettings.SoundVolumeChanged -= HandleSoundVolumeChanged;
    }

    private void HandleSoundChanged()
    {
        source.enabled = UserSettings.SoundEnabled;
    }

    void Update()
    {
        // Pause runs every frame while the condition holds. Later calls find nothing playing but
        // leave needToContinue set, so one later Resume still restarts the sound.
        if (NGameMenu.Instance)
        {
            if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Menu)
            {
                if (
                    (
                        MuteOnPause &&
                        NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause
                    )
                    ||
                    (
                        MuteOnEnd &&
                        (
                            NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss ||
                            NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win
                        )
                    )
                )
                {
                    Pause();
                }
            }
            else if (needToContinue)
            {
                // Resume happens only once the menu state is back to Menu.
                Resume();
            }
        }
    }

    public void Play()
    {
        // The delay applies to every Play, including each loop pass. With LoopInterval 2 and
        // DelayedStart 1, passes start 3 seconds apart.
        if (DelayedStart > 0)
        {
            Invoke("Play_Internal", DelayedStart);
        }
        else
        {
            Play_Internal();
        }
    }

    private void Play_Internal()
    {
        if (UserSettings.SoundEnabled)
        {
            // Random.Range with int bounds excludes the maximum, so any index from 0 to Length-1
            // can be chosen.
            if (CustomLoop && LoopSounds.Length > 0)
            {
                source.clip = LoopSounds[Random.Range(0, LoopSounds.Length)];
            }
            source.enabled = true;
            source.Play();
        }
        else
        {
            source.enabled = false;
        }

        // The next pass is scheduled even when sound is off, so a loop keeps checking SoundEnabled
        // every interval.
        if (CustomLoop)
        {
            Invoke("Play", LoopInterval);
        }
        else if (DestroyOnEnd)
        {
            // The object is removed one second after the clip's length has elapsed.
            Destroy(gameObject, source.clip.length + 1);
        }
    }

    public void Stop()
    {
        // Both pending calls are cancelled so neither a delayed start nor a next loop pass fires
        // after Stop.
        CancelInvoke("Play");
        CancelInvoke("Play_Internal");
        // Stop, Pause and Resume can run before Start has fetched the source, so they fetch it on
        // demand.
        if (!source)
        {
            source = GetComponent<AudioSource>();
        }
        source.Stop();

        if (DestroyOnEnd)
        {
            Destroy(gameObject);
        }
    }

    public void Pause()
    {
        // A loop waiting for its next pass is continued on Resume as well.
        if (IsInvoking("Play"))
        {
            needToContinue = true;
        }
        CancelInvoke("Play");
        if (!source)
        {
            source = GetComponent<AudioSource>();
        }
        if (source.isPlaying)
        {
            needToContinue = true;
        }
        source.Pause();
    }

    public void Resume()
    {
        if(!source)
        {
            source = GetComponent<AudioSource>();
        }
        if (needToContinue)
        {
            needToContinue = false;
            // A time between 0 and the clip length means the clip was paused midway.
            if (CustomLoop && source.time > 0 && source.time < source.clip.length)
            {
                // A loop's clip paused midway plays on; its next pass waits the interval again.
                source.Play();
                Invoke("Play", LoopInterval);
            }
            else
            {
                // Otherwise a fresh pass starts at once, skipping DelayedStart, and a looping
                // source picks a new random clip.
                Play_Internal();
            }
        }
    }
}
