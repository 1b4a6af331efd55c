/*
 * Runs this combatant's attacks through its Animator, storing the callback passed to MagicAttack
 * or PhysicAttack and invoking it from the matching End hook. OnAttackMagic1 starts the
 * effectsMagic1 charge. OnAttackMagic2 aims tElectrisityGun at the target, plays effectsMagic2,
 * shocks the target and deals 2 or 3. OnMagicAttackEnd stops the charge. MoveToTarget and
 * MoveToStart glide between two markers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackUnicorn : MonoBehaviour, IAttack
{
    public Transform posStart, posTarget;
    public MenBihaviour men;
    public Transform tElectrisityGun;
    public ParticleSystem[] effectsMagic1;
    public ParticleSystem[] effectsMagic2;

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
        foreach (var item in effectsMagic1)
        {
            item.Play();
        }
    }

    public void OnAttackMagic2()
    {
        SoundController.instance.Play("light1", 0);

        // LookAt turns the gun's forward axis toward aimPos before effectsMagic2 start playing.
        tElectrisityGun.LookAt(men.aimPos);

        foreach (var item in effectsMagic2)
        {
            item.Play();
        }

        men.OnElectresityShock();

        men.OnPhysicAttack(UnityEngine.Random.Range(2, 4));        
    }

    public void OnPhysicAttackEnd()
    {
        eventEndPhysicAttack?.Invoke();
    }

    public void OnMagicAttackEnd()
    {
        // The callback, if MagicAttack stored one, runs before effectsMagic1 stop, so it still sees
        // them playing.
        eventEndMagicAttack?.Invoke();

        foreach (var item in effectsMagic1)
        {
            item.Stop();
        }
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
        while (k <= 1f)
        {
            transform.position = Vector3.Lerp(start, end, k);
            yield return true;
            // The move takes about 13 steps at .08 each, and each step is one frame apart because
            // yield return true waits a frame.
            k += .08f;
        }
        transform.position = end;
    }
}
