/*
 * Fades the sibling AudioSource's volume linearly from From to To over FadeTime seconds. At the
 * end it sets To exactly, optionally stops the source, and then destroys or disables this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioFader : MonoBehaviour
{
    public float From;

    public bool StopOnEnd;
    public float To;

    public bool DestroyOnEnd = true;
    public float FadeTime = 1.5f;

    private AudioSource s;
    private float timer;

    void Start()
    {
        s = GetComponent<AudioSource>();
        s.volume = From;
        enabled = true;
    }

    void Update()
    {
        // When deltaTime is zero, as when timeScale is 0, fixedDeltaTime is used instead so the
        // fade still advances.
        Process(Time.deltaTime == 0 ? Time.fixedDeltaTime : Time.deltaTime);
    }

    private void Process(float delta)
    {
        if (timer > FadeTime)
        {
            s.volume = To;

            if (StopOnEnd)
            {
                s.Stop();
            }

            if (DestroyOnEnd)
            {
                Destroy(this);
            }
            else
            {
                enabled = false;
            }
        }
        else
        {
            // Volume is computed before the timer advances. With FadeTime 1.5 and timer 0.75, the
            // volume sits midway between From and To.
            s.volume = Mathf.Lerp(From, To, timer / FadeTime);
            timer += delta;
        }
    }
}
