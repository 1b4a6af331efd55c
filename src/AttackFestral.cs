/*
 * Runs this combatant's attacks through its Animator and invokes the callback stored by
 * MagicAttack or PhysicAttack from the matching End hook. The magic hit plays a sound and every
 * effect in effectsMagic. It then triggers the target's dark-magic reaction and deals 2 or 3.
 * MoveToTarget and MoveToStart glide the object between two marker transforms over several frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackFestral : MonoBehaviour, IAttack
{
    public Transform posStart, posTarget;
    public MenBihaviour men;
    public ParticleSystem[] effectsMagic;
    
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
        SoundController.instance.Play("dark2", 0);
        
        // An empty effectsMagic array plays nothing, and the target reactions below still run.
        foreach (var item in effectsMagic)
        {
            item.Play();
        }

        men.OnDarkMagic1();

        men.OnPhysicAttack(UnityEngine.Random.Range(2, 4));        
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
        // At .08 per frame, k takes about 13 values from 0 to .96 before passing 1, so the final
        // assignment is what lands the object exactly on end.
        while (k<=1f)
        {
            transform.position = Vector3.Lerp(start, end, k);
            yield return true;
            k += .08f;
        }
        transform.position = end;
    }
}
