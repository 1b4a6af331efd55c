/*
 * Sea attack component: the physical hits set the target's animation state, with OnAttackPhysic2
 * using the inspector value numAnimAttack2. The magic hit starts a three-second water effect on
 * MenBihaviour plus a local particle system.
 */
using UnityEngine;

public class AttackSea : MonoBehaviour, IAttack {
	public MenBihaviour men;
	public ParticleSystem particleMagic;
	public int numAnimAttack1;
	public int numAnimAttack2;
	Animator animator;
	void Start(){
		animator = GetComponent<Animator> ();
	}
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
		men.OnPhysicAttack (Random.Range (1, 4));
	}
	public void OnAttackPhysic2(){
		men.OnPhysicAttack (numAnimAttack2);
	}
	public void OnAttackMagic1(){
        SoundController.instance.Play("dark1");
        men.OnWaterTime (3);
		particleMagic.Play ();
	}
	public void OnAttackMagic2(){
	}
	public void OnPhysicAttackEnd(){
		eventEndPhysicAttack?.Invoke();
	}
	public void OnMagicAttackEnd(){
		// The local magic particles run from OnAttackMagic1 until this end hook and are stopped
		// here before the stored callback runs.
		particleMagic.Stop ();
		eventEndMagicAttack?.Invoke();
	}
}
