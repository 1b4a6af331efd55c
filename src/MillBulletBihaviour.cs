/*
 * Moves a loaded bullet: Shot detaches it from the gun gate and launches it upward at 90 units per
 * second. Update removes it after 5 seconds unless it has hit a sector first.
 */
using UnityEngine;

public class MillBulletBihaviour : MonoBehaviour
{
		public GameObject prefParticles;

		bool isCollision;
		bool isShot;

		float destroyTime = 5;

		// Use this for initialization
		void Start()
		{
		}

		// Update is called once per frame
		void Update()
		{
				if (isShot)
				{
						// After a sector hit the timer stops, and SectorBihaviour destroys the
						// bullet instead.
						if (isCollision)
								return;
						if (destroyTime < 0)
						{
								Destroy(this.gameObject);
						}
						else
						{
								destroyTime -= Time.deltaTime;
						}
				}
		}

		public void Shot()
		{
				isShot = true;
				transform.parent = null;
				GetComponent<Collider2D>().enabled = true;
				var rigid = GetComponent<Rigidbody2D>();
				rigid.isKinematic = false;
				rigid.velocity = Vector2.up * 90;
		}

		void OnCollisionEnter2D(Collision2D col)
		{
				if (isCollision)
						return;

				if (col.gameObject.tag == "sector")
				{
						isCollision = true;
						// Only the first contact point gets particles, and they are removed after
						// 3 seconds.
						Destroy(Instantiate(prefParticles, col.contacts[0].point, Quaternion.identity), 3);
				}
		}
}
