/*
 * Runs the pixie's attacks on men. MagicAttack and PhysicAttack trigger an animation and keep a
 * callback that OnMagicAttackEnd or OnPhysicAttackEnd later invokes. The magic path charges
 * magicEffect, then stops it, plays a sound and launches a projectile from the effect's position.
 * On contact the projectile hits men and starts an electric particle effect there. Start must run
 * before any attack, since it caches the Animator and the shot origin.
 */
using UnityEngine;
using System.Collections;



public class AttackPixie : MonoBehaviour, IAttack
{
	public Transform posStart;
	public Transform posTarget;

	Transform posShot;
	public GameObject prefShot;
	public MenBihaviour men;
	public ParticleSystem magicEffect;

	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;

	Animator animator;
	void Start()
	{
		animator = GetComponent<Animator>();
		posShot = magicEffect.gameObject.transform;
		

	}


    public void MagicAttack(System.Action eventEndMagicAttack = null)
    {
	    animator.SetTrigger("magicAttack");
	    this.eventEndMagicAttack = eventEndMagicAttack;
    }


    public void PhysicAttack(System.Action eventEndPhysicAttack = null)
    {
	    animator.SetTrigger("phisicAttack");
	    this.eventEndPhysicAttack = eventEndPhysicAttack;
    }



	public void OnAttackPhysic1()
	{

		// Integer Random.Range excludes the upper bound, so this passes 1, 2 or 3.
		men.OnPhysicAttack( Random.Range(1,4) );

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

		SoundController.instance.Play("aura");

		magicEffect.Stop();
		magicEffect.Clear();



		Vector3 dir = men.aimPos.position - posShot.position;
		GameObject shot = GameObject.Instantiate(prefShot, posShot.position, Quaternion.identity);

		MenAttackType menAttackType = shot.GetComponent<MenAttackType>();
		// The contact reaction passes 2 or 3 to OnPhysicAttack, then starts the pixie's electric
		// particle effect on men.
		menAttackType.menAttackReaction = ()=>
		{
			men.OnPhysicAttack(Random.Range(2,4));
			men.OnParticleElectricPixie();
		};

		Rigidbody rigidBody = shot.GetComponent<Rigidbody>();

		// The direction is left unnormalised, so speed scales with distance. Without other forces,
		// each shot reaches the aim point in about 0.83 s, whatever the range.
		rigidBody.velocity =  dir * 1.2f;

	}


	public void OnPhysicAttackEnd()
	{
		// This is null-checked because the callback parameter defaults to null. The stored action
		// is not cleared, so a repeated end event runs it again.
		if (eventEndPhysicAttack != null)
			eventEndPhysicAttack();
	}

	public void OnMagicAttackEnd()
	{
		if (eventEndMagicAttack != null)
			eventEndMagicAttack();
	}




	private void MoveToTarget()
	{
		StartCoroutine(MoveCarutine(0.08f, transform.position, posTarget.position));
	}


	private void MoveToStart()
	{
		StartCoroutine(MoveCarutine(0.06f, transform.position, posStart.position));
	}



	private IEnumerator MoveCarutine(float speed, Vector3 start, Vector3 end)
	{

		// k advances by speed each frame: 0.08 takes about 13 frames and 0.06 about 17. The line
		// after the loop then sets the exact end.
		float k = 0;
		while (k <= 1)
		{

			transform.position =  Vector3.Lerp(start, end, k );
			yield return true;

			k += speed;
		}
		transform.position = end;
	}

}
