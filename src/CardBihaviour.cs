/*
 * Animates one card on a board owned by ParentBihaviour as a small state machine stepped in
 * FixedUpdate. Press asks the parent whether the card may open, then rotateState runs 1 then 2:
 * turn edge-on, swap to the face set by SetCard, turn back, and optionally call parent.Check at
 * the end. Close runs 3 then 4 the same way back to the starting sprite. End shrinks the card and
 * deactivates it, Off and Redy block and re-allow presses, and Pause freezes every animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardBihaviour : MonoBehaviour
{
		public ParentBihaviour parent;
		public Sprite spriteBack;
		public TypeCard type;

		ParticleSystem particles;
		Sprite spriteFront;
		Image image;

		bool isOpen;
		bool isEnd;
		System.Func<int> callBackComplite;

		int rotateState;
		int rotateAngle;

		bool isCheck;
		bool isOff;

		bool isPause = false;

		private void Awake()
		{
				image = GetComponent<Image>();
				// The sprite on the Image at startup is kept as the starting face that Restart and
				// Close return to.
				spriteFront = image.sprite;
				parent = transform.GetComponentInParent<ParentBihaviour>();
				particles = GetComponentInChildren<ParticleSystem>();
				Restart();
		}

		public void Restart()
		{
				isOff = false;
				isEnd = false;
				isOpen = false;
				isCheck = false;
				isPause = false;
				rotateState = 0;
				// Starting at 90 leaves the card edge-on and unseen until Expand turns it in
				// through state 4.
				rotateAngle = 90;

				image.sprite = spriteFront;
				transform.localRotation = Quaternion.Euler(0, rotateAngle, 0);
				transform.localScale = Vector3.one;
				gameObject.SetActive(true);
		}

		void FixedUpdate()
		{
				if (isPause)
						return;
				if (isEnd)
				{
						// Shrinks by 0.1 per axis each physics step, so from scale 1 the card
						// vanishes after 10 steps; the rotation states below still run in the same
						// step.
						if (transform.localScale != Vector3.zero)
						{
								transform.localScale = Vector3.MoveTowards(transform.localScale, Vector3.zero, 0.1f);
						}
						else
						{
								gameObject.SetActive(false);
						}
				}
				//Open card
				if (rotateState == 1)
				{
						// Each step turns 9 degrees, so a half turn from 0 to 90 takes exactly 10
						// physics steps and lands on 90 without overshoot.
						if (rotateAngle < 90)
						{
								rotateAngle += 9;
								transform.localRotation = Quaternion.Euler(0, rotateAngle, 0);
						}
						else
						{
								// The face is swapped only while the card is edge-on at 90
								// degrees, which hides the change.
								Open();
								rotateState = 2;
						}
				}
				else if (rotateState == 2)
				{
						if (rotateAngle > 0)
						{
								rotateAngle -= 9;
								transform.localRotation = Quaternion.Euler(0, rotateAngle, 0);
						}
						else
						{
								rotateState = 0;
								// isCheck was set by Press when the parent returned 1, so the
								// board compares cards only after the face is fully shown.
								if (isCheck)
								{
										parent.Check();
										isCheck = false;
								}
						}
				}
				else if (rotateState == 3)
				{
						if (rotateAngle < 90)
						{
								rotateAngle += 9;
								transform.localRotation = Quaternion.Euler(0, rotateAngle, 0);
						}
						else
						{
								// At edge-on the starting sprite comes back and the card's
								// particles start again.
								image.sprite = spriteFront;
								particles.Play();
								rotateState = 4;
						}
				}
				else if (rotateState == 4)
				{
						if (rotateAngle > 0)
						{
								rotateAngle -= 9;
								transform.localRotation = Quaternion.Euler(0, rotateAngle, 0);
						}
						else
						{
								// The card counts as closed, and can be pressed again, only after
								// the closing turn completes.
								isOpen = false;
								rotateState = 0;
						}
				}
		}

		public void Press()
		{
				if (isOff)
						return;
				if (isOpen)
				{
						return;
				}

				// The parent decides: 2 refuses the press, 1 opens and later triggers Check, any
				// other value opens without a check.
				var res = parent.IsOpenResolve(this);
				if (res == 2)
				{
						return;
				}
				else
				{
						isCheck = res == 1;
						isOpen = true;
						rotateState = 1;

						// Particles stay stopped while the card is open; Close and Redy play them
						// again.
						particles.Clear();
						particles.Stop();
				}
		}

		void Open()
		{
				isOpen = true;
				image.sprite = spriteBack;
				SoundController.instance.Play("open");
		}

		public void Close()
		{
				// A card that is ending ignores Close, so it shrinks away without turning back.
				if (isEnd)
						return;
				SoundController.instance.Play("close");
				rotateState = 3;
		}

		public void End()
		{
				isEnd = true;
		}

		/// <summary>
		/// Only the open face and the type are replaced; the starting face taken in Awake stays.
		/// </summary>
		public void SetCard(StrType type)
		{
				spriteBack = type.sprite;
				this.type = type.type;
		}

		public void Off()
		{
				isOff = true;
		}

		public void Redy()
		{
				isOff = false;
				particles.Play();
		}

		/// <summary>
		/// Jumps straight to state 4, which turns the card from its current angle down to 0 without
		/// swapping sprites.
		/// </summary>
		public void Expand()
		{
				particles.Clear();
				particles.Stop();
				rotateState = 4;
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
