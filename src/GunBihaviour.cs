/*
 * Loads, shows and fires bullets in the mill game. Reloading spawns a bullet on the gate and
 * animates the gate through GateRotate and then GateMove. Only when both finish is the gun marked
 * loaded and the ready image shown. Shot fires the loaded bullet and, while auto-reload is on,
 * starts loading the next one.
 */
using UnityEngine;
using System.Collections;

public class GunBihaviour : MonoBehaviour
{
		public GameObject prefBullet;
		public SpriteRenderer redyImage;

		Transform tGate;
		GameObject objBullet;
		bool isReloaded;
		bool isAutoReload = true;

		void Start()
		{
				// The gate is taken to be the first child.
				tGate = transform.GetChild(0);
		}

		void Update()
		{

		}

		[ContextMenu("Shot")]
		public void Shot()
		{
				if (isReloaded)
				{
						objBullet.GetComponent<MillBulletBihaviour>().Shot();
						isReloaded = false;
						redyImage.enabled = false;

						if (isAutoReload)
								Reloading();
				}
		}

		[ContextMenu("Reloading")]
		public void Reloading()
		{
				tGate.localRotation = Quaternion.Euler(0, 0, 80);
				objBullet = Instantiate(prefBullet);
				// The bullet is parented at zero local pose, so it rides the gate through the
				// loading animation that starts at 90 degrees and y -0.8.
				objBullet.transform.parent = tGate.transform;
				objBullet.transform.localPosition = Vector3.zero;
				objBullet.transform.localRotation = Quaternion.identity;
				objBullet.transform.localScale = Vector3.one;

				tGate.localRotation = Quaternion.Euler(0, 0, 90);
				tGate.localPosition = new Vector3(0, -0.8f, 0f);
				StartCoroutine(GateRotate());
		}

		IEnumerator GateRotate()
		{
				while (tGate.localRotation != Quaternion.identity)
				{
						// At 5 degrees per frame the gate turns from 90 to identity in 18 frames.
						tGate.localRotation = Quaternion.RotateTowards(tGate.localRotation, Quaternion.identity, 5);
						yield return true;
				}

				StartCoroutine(GateMove());
		}

		IEnumerator GateMove()
		{
				var endPos = new Vector3(0, 0.3f, 0);
				while (tGate.localPosition != endPos)
				{
						// At 0.1 per frame the gate covers the 1.1 from -0.8 to 0.3 in 11 frames.
						tGate.localPosition = Vector3.MoveTowards(tGate.localPosition, endPos, 0.1f);
						yield return true;
				}

				redyImage.enabled = true;
				isReloaded = true;
		}

		public void Restart()
		{
				// The gate of the destroyed bullet must not finish loading it.
				StopAllCoroutines();
				Destroy(objBullet);
				isReloaded = false;
				redyImage.enabled = false;
		}

		public void AutoReload()
		{
				isAutoReload = true;
				// Reloading is skipped when a bullet is already loaded, so a ready event does not
				// add a second bullet.
				if (!isReloaded)
				{
						Reloading();
				}
		}

		public void StopAutoReload()
		{
				isAutoReload = false;
		}
}
