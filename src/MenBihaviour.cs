/*
 * Target character that every attacker acts on: it exposes effect methods that play particle
 * systems and named audio clips, drive the Animator's integer state and report slowing damage
 * through onSlowDamage. Projectile hits arrive through OnParticleCollision or OnCollisionEnter,
 * which run the MenAttackType reaction set by the attacker that spawned the object. Timed effects
 * share TimeExpirationCarutine to undo themselves after a delay. instance and audio are set in
 * Awake and animator in Start, so effect calls need both to have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MenBihaviour : MonoBehaviour {
    public static MenBihaviour instance;
    public Clip[] clips;
    AudioSource audio;
    public System.Action onDamage;
	public System.Action <int, float> onSlowDamage;
	public MenFireBihaviour fireEffect;
	public ParticleSystem particleWater;
	Animator animator;
	public Transform aimPos;
	public ParticleSystem particleElectric;
	public ParticleSystem particlePoisen;
	public ParticleSystem particleStars;
	public ParticleSystem particleBlackRing;
	public ParticleSystem particleWind;
	public ParticleSystem particleLeaves;
	public ParticleSystem particleDarkMagic;
	public ParticleSystem particleGreenExplode;
	public ParticleSystem particleDarkMagic1;
	public ParticleSystem particleElectricPixie;

    private void Awake()
    {
        instance = this;
        audio = GetComponent<AudioSource>();
    }
    // Use this for initialization
    void Start () {
		animator = GetComponent<Animator> ();
    }
    // Update is called once per frame
    void Update () {
	
	}
	public void OnFireStart(){
        // onSlowDamage receives 270 and 0.0015 here, versus 130 and 0.002 for water and black
        // ring; it must have a subscriber or this call throws.
        onSlowDamage (270, 0.0015f);
		fireEffect.StartFire ();
        // First throws if no entry in clips is named fire, so every clip name used here must
        // exist. The single AudioSource is shared, so a new clip cuts off the previous one.
        audio.clip = clips.First(m => m.name == "fire").clip;
        audio.Play();
    }
	public void OnFireStop(){
		fireEffect.StopFire ();
        audio.Stop();
    }

	public void OnFireTime(float time){
		OnFireStart ();
		StartCoroutine(TimeExpirationCarutine(time, OnFireStop));
	}
	IEnumerator TimeExpirationCarutine(float time, System.Action func){
		// The loop runs once: it waits time seconds, then calls func, so OnFireTime(0.5f) stops
		// the fire half a second later.
		for (int i = 0; i < 1; i++) {
			yield return new WaitForSeconds (time);
		}
		func ();
	}

	/// <summary>
	/// State 0 is the value also set by OnEndPhisicAttack; attackers pass 1 to 3 or their own
	/// numbers.
	/// </summary>
	public void OnPhysicAttack(int state = 0){
		animator.SetInteger ("state", state);
	}
	public void OnCrabHit(){
		OnPhysicAttack (Random.Range (1, 4));
        audio.clip = clips.First(m => m.name == "crabHit").clip;
        audio.Play();
    }
	public void OnEndPhisicAttack(){
		animator.SetInteger ("state", 0);
	}
	void OnParticleCollision(GameObject other){
		// The particle object that hit must carry a MenAttackType with its reaction set, as the
		// attackers do right after spawning their effects.
		other.GetComponent<MenAttackType> ().menAttackReaction ();
	}
	public void OnBurst(GameObject objPref){
		GameObject burstObj = Instantiate (objPref, aimPos.position, Quaternion.identity); 
		Destroy (burstObj, 2);
	}
	public void OnWaterTime(float time){
		onSlowDamage (130, 0.002f);
		particleWater.Play ();
		StartCoroutine (TimeExpirationCarutine (time, () => {
			particleWater.Stop ();
		}));
	}
	public void OnPoisenBlueTime(float time){
        audio.clip = clips.First(m => m.name == "kelpieHit").clip;
        audio.Play();
        particlePoisen.Play(true);  
		StartCoroutine (TimeExpirationCarutine (time, () => {
			particlePoisen.Stop(true);
		}));
	}
	public void OnBlackRingTime(float time){
		onSlowDamage (130, 0.002f);
		particleBlackRing.Play ();
		StartCoroutine (TimeExpirationCarutine (time, () => {
			particleBlackRing.Stop(true);
		}));
	}
	public void OnElectresityShock(){
        audio.clip = clips.First(m => m.name == "grindyHit").clip;
        audio.Play();
        particleElectric.Play ();
	}
	public void OnCollisionEnter(Collision col){
		// The projectile is halted and its particles stopped before its reaction runs, and the
		// object is destroyed two seconds later.
		col.gameObject.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		col.gameObject.GetComponent<ParticleSystem>().Stop();
		col.gameObject.GetComponent<MenAttackType>().menAttackReaction();
		Destroy (col.gameObject, 2);
	}
	public void OnStarsEmit(){
		particleStars.Play ();
	}
	public void OnWindEffect(){
        particleWind.Play();
        audio.clip = clips.First(m => m.name == "wind").clip;
        audio.Play();
        StartCoroutine (TimeExpirationCarutine (2, () => {
            audio.Stop();
        }));		
	}
	public void OnLeavesHit(){
		particleLeaves.Play ();
        audio.clip = clips.First(m => m.name == "lucotrusHit").clip;
        audio.Play();
    }
	public void OnDarkMagicHit(){
		particleDarkMagic.Play ();
		StartCoroutine (TimeExpirationCarutine (2, () => {
			particleDarkMagic.Stop (true);
		}));
        audio.clip = clips.First(m => m.name == "murlocomlHit").clip;
        audio.Play();
    }
	public void OnGreenExplode(){
		particleGreenExplode.Play ();
        audio.clip = clips.First(m => m.name == "erklingHit").clip;
        audio.Play();
    }
	public void OnDarkMagic1(){
		particleDarkMagic1.Play ();
	}
	public void OnParticleElectricPixie(){
		particleElectricPixie.Play ();
        audio.clip = clips.First(m => m.name == "pixieHit").clip;
        audio.Play();
    }
	public void OnDamage(){
		if (onDamage != null) {
			onDamage ();
		}
	}
}
