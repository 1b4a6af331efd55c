/*
 * Kelpie attack component whose physical and magic hits act on the target directly, with no
 * projectile. The magic hit plays a local effect, a one-and-a-half-second poison effect and a
 * state of 2 or 3 on MenBihaviour. Trigger and end callbacks work as in the other attackers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackKelpie : MonoBehaviour, IAttack {
	Animator animator;
	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;
	public Transform posStart;
	public Transform posTarget;
	public MenBihaviour men;
	public ParticleSystem effectMagic;
	void Start(){
		animator = GetComponent<Animator> ();
	}
	public void MagicAttack(System.Action eventEndMagicAttack = null){
		animator.SetTrigger ("magicAttack");
		this.eventEndMagicAttack = eventEndMagicAttack;
	}
	public void PhysicAttack(System.Action eventEndPhysicAttack = null){
		animator.SetTrigger ("phisicAttack");
		this.eventEndPhysicAttack = eventEndPhysicAttack;
	}
	public void OnAttackPhysic1(){
		men.OnPhysicAttack (Random.Range(1, 4));
	}
	public void OnAttackPhysic2(){
	}
	public void OnAttackMagic1(){
        SoundController.instance.Play("waterHit");
        effectMagic.Play (true);
		men.OnPoisenBlueTime (1.5f);
		men.OnPhysicAttack (Random.Range(2, 4));
	}
	public void OnAttackMagic2(){  
	}
	public void OnPhysicAttackEnd(){
		eventEndPhysicAttack?.Invoke();
	}
	public void OnMagicAttackEnd(){
		eventEndMagicAttack?.Invoke();
	}
	void MoveToTarget(){ 
		StartCoroutine (MoveCarutine (transform.position, posTarget.position));
	}
	void MoveToStart(){ 
		StartCoroutine (MoveCarutine (transform.position, posStart.position));
	}
	IEnumerator MoveCarutine(Vector3 start, Vector3 end){
		float k = 0;
		// k grows by 0.08 per frame, so the lerp covers the path in about 13 frames (k from 0 to
		// 0.96). Since k never lands exactly on 1, the line after the loop snaps to end.
		while (k <= 1) {
			transform.position = Vector3.Lerp (start, end, k);
			yield return true;
			k += 0.08f;
		}
		transform.position = end;
	}
}
