/*
 * Crab attack component: MagicAttack and PhysicAttack fire an Animator trigger and keep a
 * callback. The OnAttack hit methods spawn particle prefabs aimed at men.aimPos, and
 * OnPhysicAttackEnd or OnMagicAttackEnd run the kept callback. Each spawned effect gets a
 * MenAttackType reaction, which MenBihaviour runs when those particles collide with it, and the
 * effect is destroyed after two seconds.
 */
using UnityEngine;

public class AttackCrab : MonoBehaviour, IAttack {
	public MenBihaviour men;
	public int numAnimAttack1;
	public int numAnimAttack2;
	public Transform tPosShot1;
	public Transform tPosShot2;
	public Transform tPosShot3;
	public GameObject prefParticle1;
	public GameObject prefParticle2;
	Animator animator;
	void Start(){
		animator = GetComponent<Animator> ();
	}
	/// <summary>
	/// Only the latest callback per attack kind is kept. A second MagicAttack before
	/// OnMagicAttackEnd replaces the first, and a null argument makes the end call do nothing.
	/// </summary>
	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;
	public void MagicAttack(System.Action eventEndMagicAttack = null){
		animator.SetTrigger ("magicAttack");
		this.eventEndMagicAttack = eventEndMagicAttack;
	}
	public void PhysicAttack(System.Action eventEndPhysicAttack = null){
		animator.SetTrigger ("phisicAttack");
		this.eventEndPhysicAttack = eventEndPhysicAttack;
	}
	public void OnAttackPhysic1(){
		Vector3 forward = men.aimPos.position - tPosShot1.position;
		GameObject obj = Instantiate (prefParticle1, tPosShot1.position, Quaternion.Euler (forward));
		obj.transform.forward = forward;
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			men.OnCrabHit();
		};
		Destroy (obj, 2);
	}
	public void OnAttackPhysic2(){
		Vector3 forward = men.aimPos.position - tPosShot2.position;
		GameObject obj = Instantiate (prefParticle1, tPosShot2.position, Quaternion.identity);
		obj.transform.forward = forward;
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			// OnCrabHit sets a random state from 1 to 3, which the next line overwrites, so this
			// hit always ends on state 3 plus half a second of fire.
			men.OnCrabHit();
			men.OnPhysicAttack(3);
			men.OnFireTime(0.5f);
		};
		Destroy (obj, 2);
	}
	public void OnAttackMagic1(){
		Vector3 forward = men.aimPos.position - tPosShot3.position;
		GameObject obj = Instantiate (prefParticle2, tPosShot3.position, Quaternion.identity);
		obj.transform.forward = forward;
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			men.OnCrabHit();
		};
		Destroy (obj, 2);
	}
	public void OnAttackMagic2(){
	}
	public void OnPhysicAttackEnd(){
		eventEndPhysicAttack?.Invoke();
	}
	public void OnMagicAttackEnd(){
		eventEndMagicAttack?.Invoke();
	}
}
