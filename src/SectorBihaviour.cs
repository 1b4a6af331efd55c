/*
 * Handles bullets hitting one ring sector. The first hit freezes the bullet, shows the crash
 * sprite and reports Hit to the ring. A second hit on the same sector hides it, spawns crash
 * particles and reports MissHit, which ends the round. The bullet is destroyed either way.
 */
using UnityEngine;

public class SectorBihaviour : MonoBehaviour
{
		public Sprite spriteCrash;
		public GameObject prefCrashParticles;

		SpriteRenderer sRend;

		bool isStruck;
		CircleMillBihaviour parentBih;

		void Start()
		{
				sRend = GetComponent<SpriteRenderer>();
				parentBih = GetComponentInParent<CircleMillBihaviour>();
		}

		void OnCollisionEnter2D(Collision2D col)
		{
				if (col.gameObject.tag == "Bullet")
				{
						if (!isStruck)
						{
								col.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
								isStruck = true;
								sRend.sprite = spriteCrash;
								Hit();
						}
						else
						{
								sRend.enabled = false;
								Instantiate(prefCrashParticles, transform.position, Quaternion.identity);
								parentBih.MissHit();
						}

						Destroy(col.gameObject);
				}
		}

		void Hit()
		{
				parentBih.Hit();
		}
}
