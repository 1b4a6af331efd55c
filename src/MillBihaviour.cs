/*
 * Owns the mill round: it spawns rings, counts points, passes shots to the gun and ends the game
 * on a miss. Each ring is created at local height 50. Its ready and finished events turn the gun's
 * auto-reload on and off. Every ring after the first pays the reward for the ring just cleared.
 * Menu pause, resume and restart are wired here in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MillBihaviour : MonoBehaviour
{
		public MenuBihaviour menu;

		Transform currCircle;
		public GunBihaviour gun;
		public GameObject[] prefsCircle;
		public Text textPoints;

		bool isMissShot;
		bool isShotPermission = true;
		bool isFirstCirkle = true;
		int points;

		GameObject objCircle; //exemplair of circle
		CircleMillBihaviour circle; 

		void Awake()
		{
				CreateCircle();
				menu.onRestart = OnRestart;
				menu.onResume = OnResume;
				menu.onPause = OnPause;
		}

		void Start()
		{
		}

		public void GameOver()
		{
				bool isRestart = MobCharacteristics.currMob.hungryPercent >= 5;
				// Points are added to the mob's elements only when the round ends.
				MobCharacteristics.AddPointsElement(points);
				menu.ShowEndPanel(points, isRestart);
		}

		public void CreateCircle()
		{
				// Any prefab may be picked, repeats included.
				objCircle = Instantiate(prefsCircle[Random.Range(0, prefsCircle.Length)]);
				objCircle.transform.parent = transform;
				objCircle.transform.localPosition = new Vector3(0, 50, 0);

				circle = objCircle.GetComponent<CircleMillBihaviour>();
				circle.millBihaviour = this;

				circle.eventRedy = gun.AutoReload;
				circle.eventDestroy = gun.StopAutoReload;
				// A new ring follows a cleared one, so the reward is paid here: 2 points with an
				// earth potion, else 1, plus one coin and one percent of mood.
				if (!isFirstCirkle)
				{
						if (CharacteristicTimer.instance.IsExistPotionEarth())
						{
								points += 2;
						}
						else
						{
								points += 1;
						}
						ShopBihaviour.AddMoney(1);
						textPoints.text = points.ToString();
						MobCharacteristics.currMob.AddMoodPercent(1);
				}
				isFirstCirkle = false;
		}

		public void Shot()
		{
				if (isShotPermission)
				{
						SoundController.instance.Play("shot");
						gun.Shot();
				}
		}

		public void MissShot()
		{
				// Only the first miss counts; later misses are ignored until OnRestart clears the
				// flag.
				if (isMissShot)
						return;

				SoundController.instance.Play("miss");
				menu.HideButtonPause();
				isMissShot = true;
				// Shooting stays blocked while the end panel is pending, and GameOver follows two
				// seconds later.
				isShotPermission = false;
				JoltBihaviour.instance.Jolt();
				Invoke("GameOver", 2f);
		}

		public void Hit()
		{
				SoundController.instance.Play("hit");
		}

		public void OnRestart()
		{
				isMissShot = false;
				isShotPermission = true;

				Destroy(objCircle);
				// The restart ring is a first ring again, so it gives no reward.
				isFirstCirkle = true;
				CreateCircle();
				points = 0;
				textPoints.text = points.ToString();
				gun.Restart();
				MobCharacteristics.currMob.AddHungry(-5);
				MobCharacteristics.currMob.Save();
		}

		public void OnPause()
		{
				bool isRestart = MobCharacteristics.currMob.hungryPercent >= 5;
				menu.ShowSettingPanel(isRestart);
				circle.Pause();
		}

		public void OnResume()
		{
				circle.Resume();
		}
}
