/*
 * Whenever this object is enabled, it turns off emission on every particle system on it and its
 * children, waits one frame, then turns emission back on and restarts each system together with
 * its children.
 */
using UnityEngine;
using System.Collections;

public class CFX_ShurikenThreadFix : MonoBehaviour {
    ParticleSystem[] systems;

    void OnEnable() {
        systems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in systems)
            ps.enableEmission = false;
        StartCoroutine("WaitFrame");
    }

    IEnumerator WaitFrame() {
        yield return null;

        foreach (ParticleSystem ps in systems) {
            ps.enableEmission = true;
            ps.Play(true);
        }
    }
}
