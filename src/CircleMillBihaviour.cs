/*
 * Drives one ring of sectors in the mill game: it slides into place, spins until a shot misses or
 * every sector is hit, then fades and asks MillBihaviour for the next ring. Sectors report through
 * Hit and MissHit. The owner gets eventRedy when spinning starts and eventDestroy when the ring is
 * cleared or missed.
 */
using UnityEngine;
using System.Collections;

public class CircleMillBihaviour : MonoBehaviour
{
		SpriteRenderer[] sRenders;
		float k = 0;
		bool  isRotate;
		float speed;

		[HideInInspector]
		public MillBihaviour millBihaviour;
		int hitSectors = 0;

		public System.Action eventRedy;
		public System.Action eventDestroy;

		bool isPause = false;

		void Start()
		{
				// Spin is 1.5 to 3 degrees per physics step, reversed with even odds since the int
				// Random.Range(0, 2) returns 0 or 1.
				speed = Random.Range(1.5f, 3);
				if (Random.Range(0, 2) == 0)
						speed *= -1;

				sRenders = GetComponentsInChildren<SpriteRenderer>();
				StartCoroutine(MoveStartPos());
		}

		public void CreashSector()
		{
				print("CrashSector");
		}

		public void MissHit()
		{
				isRotate = false;
				millBihaviour.MissShot();
				// eventDestroy and eventRedy are invoked without a null check, so the owner must
				// assign them before the ring reaches its position.
				eventDestroy();
		}

		public void Hit()
		{
				millBihaviour.Hit();
				hitSectors++;
				// Every child counts as a sector; the ring is cleared once the hit count equals
				// the child count.
				if (hitSectors == transform.childCount)
				{
						SoundController.instance.Play("all");
						RemoveCircle();
						eventDestroy();
				}
		}

		public void RemoveCircle()
		{
				// Colliders go off first so further bullets cannot hit the fading ring.
				for (int i = 0; i < transform.childCount; i++)
				{
						transform.GetChild(i).GetComponent<Collider2D>().enabled = false;
				}

				StartCoroutine(Disappear());
		}

		IEnumerator MoveStartPos()
		{
				while (transform.localPosition != Vector3.zero)
				{
						// Moves 2 units per frame, so from the spawn height of 50 set by
						// MillBihaviour it arrives after 25 frames.
						transform.localPosition = Vector3.MoveTowards(transform.localPosition, Vector3.zero, 2);
						yield return true;
				}
				isRotate = true;
				CollidersOn();
				StartCoroutine(Rotate());
				eventRedy();
		}

		IEnumerator Rotate()
		{
				while (isRotate)
				{
						if (!isPause)
								transform.Rotate(0, 0, speed);

						yield return new WaitForFixedUpdate();
				}
		}

		IEnumerator Disappear()
		{
				// k rises 0.03 per frame, so the fade takes 34 frames; meanwhile sectors drift
				// down 0.3 each and the spin slows by 5% per frame.
				while (k < 1)
				{
						var c = new Color(1, 1, 1, 0);
						foreach (var spr in sRenders)
						{
								spr.color = Color.Lerp(Color.white, c, k);
						}

						for (int i = 0; i < transform.childCount; i++)
						{
								transform.GetChild(i).Translate(0, -0.3f, 0);
						}

						k += 0.03f;
						speed *= 0.95f;
						yield return true;
				}

				// The next ring is requested before this one is destroyed.
				millBihaviour.CreateCircle();
				Destroy(this.gameObject);
		}

		void CollidersOn()
		{
				var colls = GetComponentsInChildren<Collider2D>();
				foreach (var c in colls)
				{
						c.enabled = true;
				}
		}

		void CollidersOff()
		{
				var colls = GetComponentsInChildren<Collider2D>();
				foreach (var c in colls)
				{
						c.enabled = false;
				}
		}

		public void Pause()
		{
				isPause = true;
		}

		public void Resume()
		{
				isPause = false;
		}
}
