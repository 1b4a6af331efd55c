/*
 * Moves the camera between a start point and the current figure, following a fired bullet on the
 * way. In moveToFigure it glides to the figure and waits 1 s, then moveToStart glides back and
 * calls the stored callback. In followToTarget it tracks the bullet until within 30 units of the
 * figure, then bring eases onto the figure. Pause also pauses the BackMover on the same object.
 */
using UnityEngine;
using System;

public class SmoothFollowCrash : MonoBehaviour
{
		Vector3 posFigure;
		Vector3 posStart;

		Transform tTarget;
		StateCam state;
		StateCam nextState;

		float pause;
		float k;
		Func<int> callBack;
		Vector3 lastPos;
		
		BackMover backMover;

		bool isPause = false;

		// Use this for initialization
		void Start()
		{
				posStart = transform.position;
				lastPos = Vector3.zero;
				backMover = GetComponent<BackMover>();
		}

		// Update is called once per frame
		void Update()
		{
				if (isPause)
						return;

				if (state == StateCam.moveToFigure)
				{
						// A move ends once the position stops changing between frames, which
						// happens when MoveTowards reaches its goal; each new move resets lastPos
						// for this comparison.
						if (transform.position != lastPos)
						{
								lastPos = transform.position;
								transform.position = Vector3.MoveTowards(transform.position, posFigure, 0.9f);
						}
						else
						{
								state = StateCam.pause;
								pause = 1;
								nextState = StateCam.moveToStart;
								lastPos = Vector3.zero;
						}
				}
				else if (state == StateCam.followToTarget)
				{
						//ограничиитель
						if (tTarget == null)
						{
								state = StateCam.release;
								return;
						}
						else
						{
								// The camera only moves right to keep up with the target, never
								// back.
								if (transform.position.x < tTarget.position.x)
								{
										var pos = transform.position;
										transform.position = new Vector3(tTarget.position.x, pos.y, pos.z);
								}
						}

						// With the figure at x 100 and the camera at 75, dist is 25, below 30, so
						// the camera switches to bring.
						float dist = posFigure.x - transform.position.x;

						//Если достигли платы, держим ее в центре
						if (dist < 30)
						{
								state = StateCam.bring;
						}
				}
				else if (state == StateCam.moveToStart)
				{
						if (transform.position != lastPos)
						{
								lastPos = transform.position;
								transform.position = Vector3.MoveTowards(transform.position, posStart, 0.5f);
						}
						else
						{
								if (callBack != null)
								{
										// The callback runs once, when the trip back ends.
										callBack();
								}
								state = StateCam.release;
								lastPos = Vector3.zero;
						}
				}
				else if (state == StateCam.pause)
				{
						if (pause <= 0)
						{
								state = nextState;
						}
						else
						{
								pause -= Time.deltaTime;
						}
				}
				else if (state == StateCam.bring)
				{
						// Lerp by frame time eases toward the figure, and the camera stays in this
						// state until another command.
						transform.position = Vector3.Lerp(transform.position, posFigure, Time.deltaTime);
				}
		}

		public void MoveToStart(Func<int> callBack)
		{
				lastPos = Vector3.zero;
				this.callBack = callBack;
				state = StateCam.moveToStart;
		}

		public void MoveToFigure(Vector3 pos, Func<int> callBack)
		{
				lastPos = Vector3.zero;
				posFigure = pos;
				this.callBack = callBack;
				state = StateCam.moveToFigure;
		}

		public void FollowToTarget(Transform target)
		{
				lastPos = Vector3.zero;
				tTarget = target;
				state = StateCam.followToTarget;
		}

		public void Reset()
		{
				// Without a target, followToTarget switches to release on the next frame.
				tTarget = null;
		}

		public void Pause()
		{
				isPause = true;
				backMover.Pause();
		}

		public void Resume()
		{
				isPause = false;
				backMover.Resume();
		}

		public void Restart()
		{
				isPause = false;
				state = StateCam.release;
				transform.position = posStart;
				backMover.Restart();
		}

		enum StateCam
		{
				release,
				pause,
				moveToStart,
				moveToFigure,
				followToTarget,
				bring
		}
}
