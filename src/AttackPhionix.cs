/*
 * AttackPhionix implements MagicAttack and PhysicAttack as explicit IAttack members, so they are
 * reachable only through an IAttack reference. The physical hit sets a state of 2 or 3 directly.
 * The magic hit plays a sound and sends a particle ball from tPosShot1 toward men.aimPos, and its
 * reaction sets a state when the particles collide with the target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AttackPhionix : MonoBehaviour, IAttack {
	Animator animator;
	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;
	public MenBihaviour men;
	public int numAnimAttack1; 
	public int numAnimAttack2; 
	public Transform posStart;  
	public Transform posTarget; 
	public Transform tPosShot1; 
	public GameObject prefParticleBoll;  
	void IAttack.MagicAttack (System.Action eventEndMagicAttack)
	{
		animator.SetTrigger ("magicAttack");
		this.eventEndMagicAttack = eventEndMagicAttack;
	}
	void IAttack.PhysicAttack (System.Action eventEndPhysicAttack)
	{
		animator.SetTrigger ("phisicAttack");
		this.eventEndPhysicAttack = eventEndPhysicAttack;
	}
	/// <summary>
	/// animator is fetched here, so attacks must not be requested before this object's Start has
	/// run.
	/// </summary>
	void Start(){
		animator = GetComponent<Animator> ();
	}
	public void OnAttackPhysic1(){
		men.OnPhysicAttack (Random.Range (2, 4));
	}
	public void OnAttackPhysic2(){
	}
	public void OnAttackMagic1(){
        SoundController.instance.Play("auraAttack", 0.3f);
		Vector3 forward = men.aimPos.position - tPosShot1.position;
		GameObject obj = Instantiate (prefParticleBoll, tPosShot1.position, Quaternion.identity);
		obj.transform.forward = forward;
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			men.OnPhysicAttack (Random.Range (2, 4));
		};
		Destroy (obj, 2);
	}
	public void OnAttackMagic2(){
	}
	public void OnMagicAttackEnd(){
		eventEndMagicAttack?.Invoke();
	}
	public void OnPhysicAttackEnd(){
		eventEndPhysicAttack?.Invoke();
	}
	void MoveToTarget(){ 
		StartCoroutine (MoveCarutine (transform.position, posTarget.position));
	}
	void MoveToStart(){ 
		StartCoroutine (MoveCarutine (transform.position, posStart.position));
	}
	IEnumerator MoveCarutine(Vector3 start, Vector3 end){
		float k = 0;
		// Steps of 0.2 give k = 0, 0.2, 0.4, 0.6, 0.8 and about 1.0. Floating-point sums may leave
		// k just above 1, so the closing assignment guarantees the exact end point.
		while (k <= 1) {
			transform.position = Vector3.Lerp (start, end, k);
			yield return true;
			k += 0.2f;
		}
		transform.position = end;
	}
}
