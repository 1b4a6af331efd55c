/*
 * Fire effect that either loops and plays, or unloops and stops, every ParticleSystem on this
 * object and its children, collected once in Start.
 */
using UnityEngine;

public class MenFireBihaviour : MonoBehaviour {
	ParticleSystem[] particles;
	// Use this for initialization
	void Start () {
		particles = GetComponentsInChildren<ParticleSystem> ();
	}
	[ContextMenu("StartFire")]
	public void StartFire(){
		foreach (ParticleSystem particle in particles) {
			particle.loop = true;
			particle.Play ();
		}
	}
	[ContextMenu("StopFire")]
	public void StopFire(){
		foreach (ParticleSystem particle in particles) {
			particle.loop = false;
			particle.Stop ();
		}
	}
}
