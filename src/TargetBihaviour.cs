/*
 * Makes a figure's target explode on a hard impact once Activate has been called. Update records
 * the body's squared speed each frame, so the collision check can use the speed from before the
 * impact. A fast other body, a fast target or any bullet triggers Boom, which notifies the figure
 * and removes the target.
 */
using UnityEngine;

public class TargetBihaviour : MonoBehaviour
{
		public GameObject prefBoom;
		public FigureBihaviour parent;

		float lastSpeed;
		/// <summary>
		/// Compared against squared speeds, so 15 means a speed of about 3.87.
		/// </summary>
		float minSpeedBoom = 15;
		Rigidbody2D rigid;

		bool isActivate = false;

		void Start()
		{
				rigid = GetComponent<Rigidbody2D>();
				rigid.isKinematic = false;
		}

		void Update()
		{
				lastSpeed = rigid.velocity.sqrMagnitude;
		}

		void Boom()
		{
				SoundController.instance.Play("boom");
				parent.OnTargerCrash();

				Destroy(Instantiate(prefBoom, transform.position, Quaternion.identity), 0.4f);
				Destroy(this.gameObject);
		}

		void OnCollisionEnter2D(Collision2D col)
		{
				if (isActivate)
				{
						// A static collider (ground, wall) has no rigidbody to crash or bounce.
						bool crash = col.rigidbody != null && col.rigidbody.velocity.sqrMagnitude > minSpeedBoom;
						bool selfCrash = lastSpeed > minSpeedBoom;
						bool isBullet = col.gameObject.tag == "Bullet";

						if (crash || selfCrash || isBullet)
						{
								if (col.rigidbody != null)
										col.rigidbody.velocity = -col.rigidbody.velocity * 2;
								Boom();
						}
				}
		}

		public void Activate()
		{
				isActivate = true;
		}
}
