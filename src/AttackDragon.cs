/*
 * Runs one combatant's attacks through its Animator. MagicAttack or PhysicAttack sets a trigger
 * and stores an optional finish callback. The On* hooks then apply hits or effects to the
 * MenBihaviour target, and the End hooks invoke the stored callback. Start must run first, because
 * it fetches the Animator that the triggers use.
 */
using System;
using UnityEngine;

public class AttackDragon : MonoBehaviour, IAttack
{
    public MenBihaviour men;
    public ParticleSystem particleMagic;

    public int numAnimAttack1;
    public int numAnimAttack2;
    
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
        // Random.Range with int arguments excludes the maximum, so the hit value is 1, 2 or 3.
        men.OnPhysicAttack(UnityEngine.Random.Range(1, 4));
    }

    public void OnAttackPhysic2()
    {
        men.OnPhysicAttack(numAnimAttack2);
    }

    public void OnAttackMagic1()
    {
        men.OnFireStart();
        particleMagic.Play();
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
        men.OnFireStop();
        particleMagic.Stop();
        eventEndMagicAttack?.Invoke();
    }    
}
