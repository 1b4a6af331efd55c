/*
 * Runs this combatant's attacks through its Animator, storing the callback passed to MagicAttack
 * or PhysicAttack and invoking it from the matching End hook. OnAttackMagic1 charges magicEffect.
 * OnAttackMagic2 then stops it and spawns a projectile at posShot, sent toward the target's
 * aimPos. MoveToTarget and MoveToStart glide between two markers at different step sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackMurlocoml : MonoBehaviour, IAttack
{
    public Transform posStart, posTarget;
    public Transform posShot;
    public GameObject prefShot;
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
        magicEffect.Play();
    }

    public void OnAttackMagic2()
    {
        SoundController.instance.Play("dark2", 0);

        magicEffect.Stop();

        // The offset is scaled by 0.6 below. For example, a 5-unit gap gives a speed of 3 units
        // per second and about 1.7 s of flight if nothing else acts on the body.
        Vector3 distance = men.aimPos.position - posShot.position;

        GameObject objGun = Instantiate(prefShot, posShot.position, Quaternion.identity);
        MenAttackType menAttackType = objGun.GetComponent<MenAttackType>();

        // The 2 or 3 damage and the hit effect are not applied here but handed to the spawned
        // shot's component.
        menAttackType.menAttackReaction = () =>
        {
            men.OnPhysicAttack(UnityEngine.Random.Range(2, 4));
            men.OnDarkMagicHit();
        };
        objGun.GetComponent<Rigidbody>().velocity = distance * 0.6f;                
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
        StartCoroutine(MoveCarutine(.1f, transform.position, posTarget.position));
    }

    void MoveToStart()
    {
        StartCoroutine(MoveCarutine(.05f, transform.position, posStart.position));
    }

    IEnumerator MoveCarutine(float speed, Vector3 start, Vector3 end)
    {
        float k = 0f;
        while (k <= 1f)
        {
            transform.position = Vector3.Lerp(start, end, k);
            yield return true;
            k += speed;
        }
        transform.position = end;
    }
}
