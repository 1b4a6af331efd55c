/*
 * Runs this combatant's attacks through its Animator and adds rotation and timed-effect helpers.
 * MagicAttack and PhysicAttack set a trigger and store a callback that the matching End hook
 * invokes. OnAttackMagic1 plays magicEffect and stops it a second later. OnAttackMagic2 deals 2 or
 * 3 with a leaves hit. The rotation helpers detach tLight on the way to the target and reattach it
 * after returning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackLucotrus : MonoBehaviour, IAttack
{    
    public Vector3 angularStart, angularTarget;
    public Transform tLight;
    public MenBihaviour men;
    public ParticleSystem magicEffect;

    Action eventEndMagicAttack;
    Action eventEndPhysicAttack;

    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void MagicAttack(Action eventEndMagicAttack = null)
    {
        animator.SetTrigger("magicAttack");
        this.eventEndMagicAttack = eventEndMagicAttack;

        SoundController.instance.Play("dead2", 0);
    }

    public void PhysicAttack(Action eventEndPhysicAttack = null)
    {
        animator.SetTrigger("phisicAttack");
        this.eventEndPhysicAttack = eventEndPhysicAttack;
    }

    public void OnAttackPhysic1()
    {
        men.OnPhysicAttack(UnityEngine.Random.Range(1, 4));
    }

    public void OnAttackPhysic2()
    {        
    }

    public void OnAttackMagic1()
    {
        OnLeavesTime(1f);
    }

    public void OnAttackMagic2()
    {
        men.OnPhysicAttack(UnityEngine.Random.Range(2, 4));
        men.OnLeavesHit();
    }

    public void OnPhysicAttackEnd()
    {
        eventEndPhysicAttack?.Invoke();
    }

    public void OnMagicAttackEnd()
    {
        eventEndMagicAttack?.Invoke();
    }

    void RotateStart()
    {
        StartCoroutine(FullTurnCarutine(20f));        
    }

    void RotateToTarget()
    {
        // The detach runs as startFunc, before any rotation, so tLight stays where it is in the
        // world instead of turning with the object.
        StartCoroutine(RotateCarutine(transform.rotation.eulerAngles, angularTarget,
            () =>
            {
                tLight.parent = null;
            }));
    }

    void RotateToStart()
    {
        // Passing null skips startFunc, so the reattach waits until the rotation has landed on
        // angularStart.
        StartCoroutine(RotateCarutine(transform.rotation.eulerAngles, angularStart, null,
            () =>
            {
                tLight.parent = transform;
            }));
    }

    IEnumerator FullTurnCarutine(float angularSpeed)
    {
        Quaternion startRotation = transform.rotation;
        float angle = 0f;
        while (angle < 360f)
        {
            // At 20 degrees per frame, the loop runs 18 frames to reach 360, and then the saved
            // rotation is restored so the object ends exactly where it began.
            transform.Rotate(0f, angularSpeed, 0f);
            yield return true;
            angle += angularSpeed;            
        }
        transform.rotation = startRotation;
    }

    IEnumerator RotateCarutine(Vector3 start, Vector3 end, Action startFunc = null, Action endFunc = null)
    {
        if (startFunc != null)
            startFunc();

        float k = 0f;
        while (k <= 1f)
        {
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, k));
            yield return true;
            // With a step of .8, only k = 0 and k = .8 are drawn, so the turn takes two frames
            // before snapping to end.
            k += .8f;
        }
        transform.localRotation = Quaternion.Euler(end);

        if (endFunc != null)
            endFunc();
    }

    void OnLeavesTime(float time)
    {
        magicEffect.Play();
        StartCoroutine(TimeFuncCorutine(time, magicEffect.Stop));
    }

    IEnumerator TimeFuncCorutine(float time, Action func)
    {
        // The loop body runs once, so func fires after a single wait of time seconds.
        for (int i = 0; i < 1; i++)
        {
            yield return new WaitForSeconds(time);
        }
        func();
    }

    void lc()
    {
        tLight.parent = null;
    }

    void ld()
    {
        tLight.parent = this.transform;
    }
}
