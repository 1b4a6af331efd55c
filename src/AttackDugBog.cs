/*
 * Runs this combatant's attacks through its Animator and applies their results to the MenBihaviour
 * target. MagicAttack and PhysicAttack set a trigger and store a callback, which the matching End
 * hook invokes. The magic hit plays effectMagic and starts the target's two-second black-ring
 * effect. MoveToTarget and MoveToStart glide the object between two marker transforms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackDugBog : MonoBehaviour, IAttack
{
    public Transform posStart, posTarget;
    public MenBihaviour men;
    public ParticleSystem effectMagic;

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
        // Each call overwrites the stored callback, and invoking it does not clear it, so a later
        // end hook with no new attack runs the same callback again.
        this.eventEndMagicAttack = eventEndMagicAttack;

        SoundController.instance.Play("dark1", 0);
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
        effectMagic.Play(true);
        men.OnBlackRingTime(2f);        
    }

    public void OnAttackMagic2()
    {        
    }

    public void OnPhysicAttackEnd()
    {
        eventEndPhysicAttack?.Invoke();
    }

    public void OnMagicAttackEnd()
    {
        // The effect stops before the callback runs, if MagicAttack stored one.
        effectMagic.Stop();
        eventEndMagicAttack?.Invoke();
    }

    void MoveToTarget()
    {
        StartCoroutine(MoveCarutine(transform.position, posTarget.position));
    }

    void MoveToStart()
    {
        StartCoroutine(MoveCarutine(transform.position, posStart.position));
    }

    IEnumerator MoveCarutine(Vector3 start, Vector3 end)
    {
        float k = 0f;
        // Advancing k by .12 per frame gives nine steps, from 0 to .96, and the last line then
        // snaps exactly to end.
        while (k <= 1f)
        {
            transform.position = Vector3.Lerp(start, end, k);
            yield return true;
            k += .12f;
        }
        transform.position = end;
    }
}
