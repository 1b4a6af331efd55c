/*
 * Kappa attack component with the same trigger-and-callback flow as the other attackers. The
 * physical hit changes the target's animation state at once, while the magic hit launches a
 * Rigidbody shot whose reaction runs when it strikes MenBihaviour's collider. MoveToTarget and
 * MoveToStart glide the object between two marker transforms.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackKappa : MonoBehaviour, IAttack {
	Animator animator;
	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;
	public Transform posStart;
	public Transform posTarget;
	public MenBihaviour men;
	public GameObject prefShot;
	public Transform posShot;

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
		// Random.Range with int bounds excludes the upper bound, so state is 1, 2 or 3.
		men.OnPhysicAttack (Random.Range(1, 4));
	}
	public void OnAttackPhysic2(){
	}
	public void OnAttackMagic1(){
        SoundController.instance.Play("buff2");
        Vector3 forward = men.aimPos.position - posShot.position;
		GameObject obj = Instantiate (prefShot, posShot.position, Quaternion.identity);
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			men.OnStarsEmit ();
			men.OnPhysicAttack (Random.Range(2, 4));
		};
		// Velocity is the unnormalized offset times two, so a target 5 units away gives speed 10
		// and the shot arrives in about half a second whatever the distance.
		obj.GetComponent<Rigidbody> ().velocity = forward * 2;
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
		while (k <= 1) {
			transform.position = Vector3.Lerp (start, end, k);
			yield return true;
			k += 0.05f;
		}
		transform.position = end;
	}
}
