/*
 * Runs an enemy's attacks through its Animator. MagicAttack and PhysicAttack fire a trigger and
 * store an optional end callback, and animation events then call the public On* methods in clip
 * order. The physical hit passes a random 1–3 to men. The magic sequence plays a particle effect,
 * then stops it and launches a projectile at men.aimPos that shocks men and passes it 1–3.
 * MoveToTarget and MoveToStart slide the object between two anchor transforms over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackGrindioloy : MonoBehaviour,IAttack {
    public Transform posStart;
    public Transform posTarget;
    public MenBihaviour men;
    public ParticleSystem particleMagic1;
    public GameObject prefShot;
    private Transform posShot;



    System.Action eventEndMagicAttack;
    System.Action eventEndPhysicAttack;

    Animator animator;

	void Start () {
        animator = GetComponent<Animator>();
        // The projectile spawns at the particle effect's position, so Start must run before
        // OnAttackMagic2.
        posShot = particleMagic1.transform;
	}
	
    public void MagicAttack(System.Action eventEndMagicAttack = null)
    {
        animator.SetTrigger("magicAttack");
        // Each call replaces the previous callback, and null means nothing runs at the end.
        this.eventEndMagicAttack = eventEndMagicAttack;
    }

    public void PhysicAttack(System.Action eventEndPhysicAttack = null)
    {
        animator.SetTrigger("phisicAttack");
        this.eventEndPhysicAttack = eventEndPhysicAttack;
    }

    public void OnAttackPhysic1()
    {
        // The int overload of Random.Range excludes the upper bound, so this yields 1, 2 or 3.
        men.OnPhysicAttack(Random.Range(1, 4));
    }

    public void OnAttackPhysic2()
    {

    }


    public void OnAttackMagic1()
    {
        particleMagic1.Play();

    }

    public void OnAttackMagic2()
    {
        particleMagic1.Stop();
        Vector3 dir = (men.aimPos.position - posShot.position);
        GameObject obj = Instantiate(prefShot, posShot.position, Quaternion.identity);
        MenAttackType menAT = obj.GetComponent<MenAttackType>();
        menAT.menAttackReaction = () =>
        {
            men.OnElectresityShock();
            men.OnPhysicAttack(Random.Range(1, 4));
        };
        // dir is not normalized, so speed grows with distance: with no gravity or drag, the shot
        // covers the gap in about one second.
        obj.GetComponent<Rigidbody>().velocity = dir;

    }

    public void OnPhysicAttackEnd()
    {
        if (eventEndPhysicAttack != null)
            eventEndPhysicAttack();
    }

    public void OnMagicAttackEnd()
    {
        if (eventEndMagicAttack != null)
            eventEndMagicAttack();
    }

#region для использования AnimationEvents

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
        // Eleven steps of 0.1, one per frame; float drift may skip k=1, so the line after the
        // loop sets the exact end.
        for(float k=0;k<=1f;k+=0.1f)
        {
            transform.position = Vector3.Lerp(start, end, k);
            yield return true;
        }
        transform.position = end;
    }
	
#endregion
}
