/*
 * Carries a reaction callback, which AttackGrindioloy sets on each projectile it spawns.
 */
using UnityEngine;

public class MenAttackType : MonoBehaviour {

    public System.Action menAttackReaction;
}
