/*
 * Salamandra attack component: MagicAttack, PhysicAttack and OnAttackMagic2 are explicit IAttack
 * members, while the hit and end hooks are public. The physical hit picks a state from 1 to 3
 * directly. The magic hit sends a particle ball from tPosShot1 toward the target and, on particle
 * collision, calls MenBihaviour.OnCrabHit for a random state and hit sound.
 */
using UnityEngine;

public class AttackSalamandra : MonoBehaviour, IAttack {
	Animator animator;
	System.Action eventEndMagicAttack;
	System.Action eventEndPhysicAttack;
	public MenBihaviour men;
	public int numAnimAttack1;
	public int numAnimAttack2;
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

	void IAttack.OnAttackMagic2 (){
	}
	void Start(){
		animator = GetComponent<Animator> ();
	}
	public void OnAttackPhysic1(){
		men.OnPhysicAttack (Random.Range (1, 4));
	}
	public void OnAttackPhysic2(){
	}
	public void OnAttackMagic1(){
        SoundController.instance.Play("auraAttack", 0.3f);
		Vector3 forward = men.aimPos.position - tPosShot1.position;
		GameObject obj = Instantiate (prefParticleBoll, tPosShot1.position, Quaternion.identity);
		// Setting forward after spawning turns the ball toward the aim point, overriding the
		// identity rotation passed to Instantiate.
		obj.transform.forward = forward;
		MenAttackType menAttackType = obj.GetComponent<MenAttackType> ();
		menAttackType.menAttackReaction = ()=>{
			men.OnCrabHit();
		};
		Destroy (obj, 2);
	}
	public void OnAttackMagic2 (MenBihaviour men){

	}
	public void OnMagicAttackEnd(){
		eventEndMagicAttack?.Invoke();
	}
	public void OnPhysicAttackEnd(){
		eventEndPhysicAttack?.Invoke();
	}
}
