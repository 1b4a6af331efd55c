/*
 * Runs the shooting round: it spawns figures in turn, hands out bullets from a stock of
 * maxShotCount, and decides after each shot whether the figure is finished, another shot follows,
 * or the game ends. Update is a state machine. State 0 sets up a figure and a bullet. StartButle
 * sets 1 once the camera has returned. BulletStop sets 2, which waits for the figure to settle.
 * State 10 waits for callbacks, and 100 is a timed wait that then moves to nextState. The camera
 * and the menu callbacks are wired in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerCrash : MonoBehaviour
{
		public BulletStockCrash bulletStock;
		public MenuBihaviour menu;
		public GameObject prefBullet;
		public Transform tPosBulletStart;
		public Transform tPosFigure;
		public Text textPoints;

		public GameObject[] prefsFigure;

		SmoothFollowCrash smootFollow;

		//instantiated objects
		GameObject objBullet;
		/// <summary>
		/// Keeps the previous bullet after NextShot replaces objBullet, so DestroyOldBullet can
		/// remove it a second later.
		/// </summary>
		GameObject objOldBullet;

		BulletBihaviour bullet;

		int iterFigure;
		int state;
		FigureBihaviour figure;
		float pause;
		int nextState;
		int countBreak;
		int pointsCount;
		/// <summary>
		/// Bullets handed out per round, both at start and on restart.
		/// </summary>
		int maxShotCount = 8;
		private void Awake()
		{
				smootFollow = Camera.main.GetComponent<SmoothFollowCrash>();
				menu.onPause = OnPause;
				menu.onResume = OnResume;
				menu.onRestart = OnRestart;

				pointsCount = 0;
				textPoints.text = pointsCount.ToString();

				bulletStock.SetBullets(maxShotCount);
		}

		private void Update()
		{
				if (state == 0)
				{
						NewFigure();
						NextShot();
						state = 10;
				}
				else if (state == 2)
				{
						// The figure has settled when CheckMove is false, and countBreak limits
						// the wait. Shot sets it to 2 and each still-moving check waits 2 s and
						// decrements it. After three waits it reaches -1 and the shot is resolved
						// anyway.
						if (!figure.CheckMove() || countBreak < 0)
						{
								state = 10;
								if (figure.IsComplite())
								{
										Destroy(objBullet);
										// The figure is removed slowly, and only then is the next
										// bullet taken; an empty stock ends the game.
										figure.SlowDestroy(() =>
										{
												if (NextShot())
												{
														NewFigure();
												}
												else
												{
														GameOver();
												}
										});
								}
								else
								{
										if (NextShot())
										{
												smootFollow.MoveToStart(StartButle);
												Invoke("DestroyOldBullet", 1);
										}
										else
										{
												Invoke("GameOver", 1);
										}
								}
						}
						else
						{
								PauseTime(2, 2);
						}
						countBreak--;
				}
				else if (state == 100)
				{
						if (pause < 0)
						{
								// pause counts down by frame time, and the state returns to
								// nextState once it drops below zero.
								state = nextState;
						}
						else
						{
								pause -= Time.deltaTime;
						}
				}
		}

		/// <summary>
		/// Returns false when the stock gives no bullet, which every caller treats as the end of
		/// the game.
		/// </summary>
		bool NextShot()
		{
				if (bulletStock.RobBullet())
				{
						objOldBullet = objBullet;
						CreateBullet();
						return true;
				}
				return false;
		}

		void NewFigure()
		{
				figure = CreateFigure();
				figure.onAddPoint = OnAddPoint;
				// StartButle runs once the camera has shown the figure and travelled back to the
				// start.
				smootFollow.MoveToFigure(figure.posCam, StartButle);
		}

		public void Shot()
		{
				smootFollow.FollowToTarget(objBullet.transform);
				// Gives the settle check in Update its budget of waits.
				countBreak = 2;
		}

		public void BulletOut(GameObject objBullet)
		{
				// Clearing the target ends camera following.
				smootFollow.Reset();
				if (!figure.CheckMove())
				{
						if (figure.IsComplite())
						{
								figure.SlowDestroy(() =>
								{
										NewFigure();
										if (NextShot())
										{
												smootFollow.MoveToStart(StartButle);
										}
										else
										{
												Invoke("GameOver", 1);
										}
								});
						}
						else
						{
								if (NextShot())
								{
										smootFollow.MoveToStart(StartButle);
								}
								else
								{
										Invoke("GameOver", 1);
								}
						}
				}
				else
				{
						// A figure that is still moving gets one second before TimeCheck decides.
						Invoke("TimeCheck", 1);
				}

				// Destroys the bullet passed in; the parameter hides the objBullet field.
				Destroy(objBullet);
		}

		void TimeCheck()
		{
				if (figure.IsComplite())
				{
						Destroy(objBullet);
						bullet = null;
						figure.SlowDestroy(() =>
						{
								if (NextShot())
								{
										NewFigure();
								}
								else
								{
										GameOver();
								}
						});
				}
				else
				{
						// The figure survived, so the next bullet is taken from the stock; an
						// empty stock ends the game.
						if (NextShot())
						{
								smootFollow.MoveToStart(StartButle);
						}
						else
						{
								Invoke("GameOver", 1);
						}
				}
		}

		public void BulletStop()
		{
				state = 2;
		}

		/// <summary>
		/// Matches the camera callback type Func&lt;int&gt;; SmoothFollowCrash ignores the returned
		/// value.
		/// </summary>
		int StartButle()
		{
				state = 1;
				return 0;
		}

		void CreateBullet()
		{
				objBullet = Instantiate(prefBullet);
				bullet = objBullet.GetComponent<BulletBihaviour>();
				bullet.SetStart(tPosBulletStart, tPosFigure.position, this);
		}

		FigureBihaviour CreateFigure()
		{
				// Prefabs are used in turn and wrap around, so with three prefabs the order is 0,
				// 1, 2, 0.
				var obj = Instantiate(prefsFigure[iterFigure], tPosFigure.position, Quaternion.identity);

				iterFigure++;
				if (iterFigure == prefsFigure.Length)
				{
						iterFigure = 0;
				}

				return obj.GetComponent<FigureBihaviour>();
		}

		void PauseTime(float time, int nextState)
		{
				state = 100;
				this.nextState = nextState;
				pause = time;
		}

		void DestroyOldBullet()
		{
				Destroy(objOldBullet);
		}

		public void OnAddPoint()
		{
				// A fire potion doubles each point, while the element point and the coin stay at
				// 1.
				if (CharacteristicTimer.instance.IsExistPotionFire())
				{
						pointsCount += 2;
				}
				else
				{
						pointsCount++;
				}
				textPoints.text = pointsCount.ToString();
				MobCharacteristics.AddPointsElement(TypeElements.fire, 1);
				ShopBihaviour.AddMoney(1);
		}

		public void OnPause()
		{
				// Restart is offered only while hungryPercent is at least 5.
				bool isRestart = MobCharacteristics.currMob.hungryPercent >= 5;
				menu.ShowSettingPanel(isRestart);
				if (bullet != null)
				{
						bullet.Pause();
				}
				smootFollow.Pause();
				figure.Pause();
		}

		public void OnResume()
		{
				if (bullet != null)
				{
						bullet.Resume();
				}
				smootFollow.Resume();
				figure.Resume();
		}

		public void OnRestart()
		{
				// A restart costs 5 hunger and gives 5 mood, saved at once.
				MobCharacteristics.currMob.AddHungry(-5);
				MobCharacteristics.currMob.AddMoodPercent(5);
				MobCharacteristics.currMob.Save();

				// Delayed GameOver, TimeCheck and DestroyOldBullet calls belong to the old round.
				CancelInvoke();
				if (bullet != null)
						Destroy(bullet.gameObject);
				if (figure != null)
						Destroy(figure.gameObject);
				bullet = null;
				// State 0 makes the next Update build a fresh figure and bullet.
				state = 0;
				smootFollow.Restart();

				iterFigure = 0;
				pointsCount = 0;
				textPoints.text = pointsCount.ToString();

				bulletStock.SetBullets(maxShotCount);
		}

		public void GameOver()
		{
				// Uses the same hungryPercent threshold as OnPause.
				bool isRestart = MobCharacteristics.currMob.hungryPercent >= 5;

				smootFollow.Pause();

				menu.ShowEndPanel(pointsCount, isRestart);
		}
}
