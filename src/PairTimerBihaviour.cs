/*
 * Counts down 60 seconds on a text label in half-second ticks and calls onTimeOver at zero. The
 * separator switches between ':' and a space each tick, and values are not zero-padded, so 65 s
 * shows as 1:5.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PairTimerBihaviour : MonoBehaviour
{
		public Text textTime;
		public System.Action onTimeOver;

		float time;
		float startTime = 60;
		bool isPause = false;
		Coroutine timerCorutine;


		public void Start()
		{
				textTime.text = string.Empty;
		}

		public void StartTimer()
		{
				time = startTime;
				timerCorutine = StartCoroutine(TimerCourutine());
		}

		public void Restart()
		{
				textTime.text = string.Empty;
				isPause = false;
				if (timerCorutine != null)
				{
						StopCoroutine(timerCorutine);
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

		IEnumerator TimerCourutine()
		{
				bool half = false;

				while (time > 0)
				{
						if (isPause)
						{
								// Adding 0.5 cancels the 0.5 taken below, so the time holds while
								// paused and the label is left unchanged.
								time += 0.5f;
						}
						else
						{
								if (half)
								{
										textTime.text = (int)(time / 60) + " " + ((int)(time) % 60).ToString();
										half = false;
								}
								else
								{
										textTime.text = (int)(time / 60) + ":" + ((int)(time) % 60).ToString();
										half = true;
								}
						}

						yield return new WaitForSeconds(0.5f);
						time -= 0.5f;
				}

				// onTimeOver is invoked without a null check, and it is not called when Restart
				// stops the coroutine early.
				onTimeOver();
		}
}
