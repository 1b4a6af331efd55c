/*
 * Moves a particle-emitting object through a sequence of anchor points, then recolours its
 * particles and removes it. ShowRune teleports to the first point, chains one MovePoint coroutine
 * per later point, then runs WaitTime, which calls the caller's callback, fires onTorchDestroy and
 * destroys the object. BlinkGreen and BlinkRed flash the live particles for seven ticks, then set
 * state 1 so Update counts down before destroying. The shared isPause flag freezes every coroutine
 * by repeating its current step, but Update's countdown ignores it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TorchBihaviour : MonoBehaviour
{
    /// <summary>
    /// Update acts only on state 1. DestroyTorch moves 0 to 1, and the blinks hold 2 while
    /// flashing, which keeps Update idle until they set 1.
    /// </summary>
    int state;
    /// <summary>
    /// World units moved per 0.05 s tick in MovePoint, about 10 units per second.
    /// </summary>
    float speed = 0.5f;
    /// <summary>
    /// Seconds left before Update destroys the object once state is 1.
    /// </summary>
    float timeDestroy = 1f;

    public ParticleSystem particles;
    public Transform[] possPoints;
    public Action blinkGreenEnd, blinkRedEnd;
    public Action onTorchDestroy;

    bool isPause;

    private void Update()
    {
        if (state == 1)
        {
            if(timeDestroy > 0)
            {
                timeDestroy -= Time.deltaTime;
            }
            else
            {
                onTorchDestroy?.Invoke();
                Destroy(gameObject);
            }
        }
    }

    public void ShowRune(RunaData runa, Action endShow)
    {
        // Zero gravity stops the emitted trail particles from falling away from the traced path.
        particles.gravityModifier = 0;
        StartCoroutine(ShowRuneCarutina(runa, endShow));
    }

    IEnumerator ShowRuneCarutina(RunaData runa, Action endShow)
    {
        int iter = 0;
        // The first index only places the object, so no trail is drawn to it.
        int numberPos = runa.masPoints[iter];
        Vector3 startPos = possPoints[numberPos].position;
        transform.position = startPos;
        iter++;
        while (iter < runa.masPoints.Length)
        {
            if (isPause)
            {
                // The backed-off index is restored by the increment below, and numberPos keeps its
                // last value, so the same target is awaited again instead of advancing.
                iter--;
            }
            else
            {
                numberPos = runa.masPoints[iter];
            }
            // Yielding the nested coroutine waits until the point is reached before reading the
            // next index.
            yield return StartCoroutine(MovePoint(possPoints[numberPos].position));
            iter++;
        }
        StartCoroutine(WaitTime(endShow));
    }

    IEnumerator MovePoint(Vector3 posPoint)
    {
        // Exact equality can end the loop because MoveTowards returns the target itself once it is
        // within one speed step.
        while(transform.position != posPoint)
        {
            if (!isPause)
            {
                particles.Emit(1);
                transform.position = Vector3.MoveTowards(transform.position, posPoint, speed);
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator WaitTime(Action endTime)
    {
        // Ten 0.1 s ticks give about one second. A paused tick is cancelled by i-- and is not
        // counted.
        for (int i = 0; i < 10; i++)
        {
            if (isPause)
            {
                i--;
            }
            yield return new WaitForSeconds(0.1f);
        }
        endTime();
        onTorchDestroy?.Invoke();
        Destroy(gameObject);
    }

    public void BlinkGreen()
    {
        SoundController.instance.Play("green", 0f);
        state = 2;
        SoundController.instance.Play("correct", 0f);
        StartCoroutine(BlinkGreenCorutina());
    }

    public void BlinkRed()
    {
        SoundController.instance.Play("red", 0f);
        state = 2;
        SoundController.instance.Play("fail", 0f);
        StartCoroutine(BlinkRedCorutina());
    }

    IEnumerator BlinkGreenCorutina()
    {
        bool isBlink = true;
        // Seven 0.2 s ticks alternate starting with green (ticks 0, 2, 4 and 6), so the flash ends
        // on green.
        for(int i = 0; i <7; i++)
        {
            if (isPause)
            {
                i--;
            }
            else
            {
                if (isBlink)
                {
                    SetGreenColor();
                    isBlink = false;
                }
                else
                {
                    SetWhiteColor();
                    isBlink = true;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        state = 1;
        // Halves whatever remains of the countdown, so an untouched 1 s becomes 0.5 s.
        timeDestroy = timeDestroy * 0.5f;
        blinkGreenEnd();
    }

    IEnumerator BlinkRedCorutina()
    {
        bool isBlink = true;
        for (int i = 0; i < 7; i++)
        {
            if (isPause)
            {
                i--;
            }
            else
            {
                if (isBlink)
                {
                    SetRedColor();
                    isBlink = false;
                }
                else
                {
                    SetWhiteColor();
                    isBlink = true;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
        state = 1;
        timeDestroy = timeDestroy * 0.5f;
        blinkRedEnd();
    }

    public void SetPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    /// <summary>
    /// Takes effect only from the idle state. During or after a blink the request is ignored.
    /// </summary>
    public void DestroyTorch()
    {
        if(state == 0)
        {
            state = 1;
        }
    }

    void SetGreenColor()
    {
        // Only particles alive now are recoloured. They are read, get a new startColor, and are
        // written back after Clear.
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[particles.particleCount];
        particles.GetParticles(m_Particles);
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].startColor = new Color32(0, 255, 0, 255);
        }
        particles.Clear();
        particles.SetParticles(m_Particles, m_Particles.Length);
    }

    void SetRedColor()
    {
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[particles.particleCount];
        particles.GetParticles(m_Particles);
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].startColor = new Color32(255, 0, 0, 255);
        }
        particles.Clear();
        particles.SetParticles(m_Particles, m_Particles.Length);
    }

    void SetWhiteColor()
    {
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[particles.particleCount];
        particles.GetParticles(m_Particles);
        for (int i = 0; i < m_Particles.Length; i++)
        {
            m_Particles[i].startColor = new Color32(255, 255, 255, 255);
        }
        particles.Clear();
        particles.SetParticles(m_Particles, m_Particles.Length);
    }

    public void Pause()
    {
        print("Torch Pause");
        isPause = true;
    }

    public void Resume()
    {
        isPause = false;
    }
}
