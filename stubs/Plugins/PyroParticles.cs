// Stand-in for the PyroParticles effect package: the two scripts its delegates name.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript : MonoBehaviour { }

	public class MeteorSwarmScript : MonoBehaviour { }
}
