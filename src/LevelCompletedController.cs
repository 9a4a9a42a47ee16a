/*
 * Runs the level-complete screen. Awake rates the level, saves its stars, credits the earned
 * currency to persistent storage and clears the display fields. The menu then slides in, and a
 * chain of coroutines and iTween oncomplete callbacks moves it forward: the coin, diamond and
 * optional reward counters tick up; when all of them finish, the stars appear; the last star
 * starts a recount that drains diamonds and reward into the coin total; the coin row slides to
 * centre; coins fly to the currency meter with star bursts; and the buttons appear. showReward and
 * incCountIndex decide how many counters each stage waits for.
 */
using UnityEngine;
using System.Collections;

public class LevelCompletedController : MonoBehaviour {

	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
	
	private GameObject buttons;
	
	/// <summary>
	/// Timing unit between stars: star 2 appears after starDelay * 2 (1.0 s) and star 3 after
	/// starDelay * 3 (1.5 s). Each star shrinks into place over starTime seconds.
	/// </summary>
	private float starDelay = 0.5f;
	private float starTime = 0.5f;
	
	/// <summary>
	/// Each counter animation lasts countTime seconds, split into iterationsNum steps: 0.3 / 20 =
	/// 0.015 s per step.
	/// </summary>
	private float countTime = 0.3f;
	private int iterationsNum = 20;
	
	private GameObject coins;
	private tk2dTextMesh coinsValue;
	
	private GameObject diamonds;
	private tk2dTextMesh diamondsValue;
	
	private GameObject reward;
	private tk2dTextMesh rewardValue;
	/// <summary>
	/// True while PersistManager reports the level reward as not yet consumed. It adds the reward
	/// to currencyGained, a third counter to the first stage and a drain of the reward field to the
	/// recount.
	/// </summary>
	private bool showReward;
	
	private Transform cameraTransform;
	
	public GameObject fanfareStarPrefab;
	
	private tk2dTextMesh levelNumValue;
	
	public GameObject currencyMeterPrefab;
	private GameObject currencyMeter;
	private tk2dTextMesh trashCurrencyValue;
	
	private Transform anchorMiddleCenter;
	private Transform anchorUpperRight;
	
	public GameObject coinPrefab;
	
	private int passedLevel;
	
	private Level level;
	
	/// <summary>
	/// Coins, plus diamonds converted at DIAMOND_TO_COIN_CONVERTION_RATIO, plus the level reward
	/// when showReward is set. It is credited once, in Awake.
	/// </summary>
	private int currencyGained;
	
	private GameController gameController;
	private TapjoyManager tapjoyManager;
	
	private int starsToShow;
	
	private void Awake() {
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		cameraTransform = GameObject.Find(GameParams.MAIN_CAMERA_NAME).transform;
		
		tapjoyManager = GameObject.Find(GameParams.TAPJOY_MANAGER_NAME).GetComponent<TapjoyManager>();

		star1 = GameUtils.FindChild(gameObject, "star_1_value");
		star2 = GameUtils.FindChild(gameObject, "star_2_value");
		star3 = GameUtils.FindChild(gameObject, "star_3_value");
		
		// Stars and buttons start hidden, and the animation chain reveals them later.
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		
		buttons = GameUtils.FindChild(gameObject, "buttons");
		buttons.SetActive(false);
		
		coins = GameUtils.FindChild(gameObject, "coins");
		coinsValue = GameUtils.FindChild(coins, "coins_value").GetComponent<tk2dTextMesh>();
		coinsValue.text = "";
		coinsValue.Commit();
		
		diamonds = GameUtils.FindChild(gameObject, "diamonds");
		diamondsValue = GameUtils.FindChild(diamonds, "diamonds_value").GetComponent<tk2dTextMesh>();
		diamondsValue.text = "";
		diamondsValue.Commit();
		
		reward = GameUtils.FindChild(gameObject, "level_completed_reward");
		rewardValue = GameUtils.FindChild(reward, "reward_value").GetComponent<tk2dTextMesh>();
		rewardValue.text = "";
		rewardValue.Commit();
		
		showReward = !PersistManager.RewardConsumed();
		if (!showReward) {
			reward.SetActive(false);
		}
		
		passedLevel = GameState.CURRENT_LEVEL_NUM;
		
		levelNumValue = GameUtils.FindChild(gameObject, "level_num_value").GetComponent<tk2dTextMesh>();
		// Shows the zero-based CURRENT_LEVEL_NUM as a one-based number; for example, index 4 shows
		// as 5.
		levelNumValue.text = "" + (GameState.CURRENT_LEVEL_NUM + 1);
		levelNumValue.Commit();
		
		level = Level.LEVELS[GameState.CURRENT_LEVEL_NUM];
		
		// CalculateStars reads the level assigned just above and also saves the rating.
		starsToShow = CalculateStars();
		
		if (showReward) {
			currencyGained = GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO + GameState.COINS_COLLECTED + level.Reward;
		} else {
			currencyGained = GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO + GameState.COINS_COLLECTED;
		}
		// The gain is persisted right away, whether or not the animations run to the end.
		PersistManager.AddGlobalTrashCurrency(currencyGained);
		
		anchorUpperRight = GameUtils.FindChild(cameraTransform.gameObject, "anchor_upper_right").transform;
		currencyMeter = (GameObject)Instantiate(currencyMeterPrefab);
		currencyMeter.transform.parent = anchorUpperRight;
		currencyMeter.transform.localPosition = PortingHelper.GetPosForCurrencyMeterUpperRight(currencyMeter);
		trashCurrencyValue = GameUtils.FindChild(currencyMeter, "trash_currency_value").GetComponent<tk2dTextMesh>();
		// The meter starts at the global total with currencyGained taken off. The end of the
		// counting chain later writes the full GLOBAL_TRASH_CURRENCY value.
		trashCurrencyValue.text = "" + (GameParams.GLOBAL_TRASH_CURRENCY - currencyGained);
		trashCurrencyValue.Commit();
		// Kept hidden until AfterCounting.
		currencyMeter.SetActive(false);

		anchorMiddleCenter = GameUtils.FindChild(cameraTransform.gameObject, "anchor_middle_center").transform;
		
		GameController.SetScreen(GameController.GameScreen.NON_BACK_MENU);
	}

	private void Start() {
		// Starts 1.5 screen widths right of centre and slides to x = 0 in 0.7 s, after which
		// MenuOnScreen starts the counters.
		transform.localPosition = new Vector3(GScreen.width * 3.0f / 2.0f, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash(
			"x", 0,
			"time", 0.7f,
			"easetype", iTween.EaseType.easeOutQuint,
			"islocal", true,
			"oncomplete", "MenuOnScreen",
			"space", Space.Self
		));
	}
	
	private void MenuOnScreen() {
		// Menu music starts 0.5 s after arrival while the counters run.
		StartCoroutine(MainThemeTimer());
		CountFieldValues();
	}
	
	private IEnumerator MainThemeTimer() {
		yield return new WaitForSeconds(0.5f);
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
	}

	/// <summary>
	/// Coin levels are rated by coins collected against CriteriumMaxCoins; other levels by
	/// distance, where less is better. For example, with a maximum of 30 coins, 30 or more gives 3,
	/// 15 to 29 gives 2 (30 / 2 is integer division), and fewer gives 1. With a minimum distance of
	/// 100, up to 100 gives 3, up to 200 gives 2, and more gives 1.
	/// </summary>
	private int CalculateStars() {
		int starsNum = 3;
		if (level.LevelTypeValue == Level.LevelType.COINS) {
			if (GameState.COINS_COLLECTED >= level.CriteriumMaxCoins) {
				starsNum = 3;
			} else if (GameState.COINS_COLLECTED >= (level.CriteriumMaxCoins / 2)) {
				starsNum = 2;
			} else {
				starsNum = 1;
			}
		} else {
			if (GameState.CURRENT_DISTANCE <= level.CriteriumMinDistance) {
				starsNum = 3;
			} else if (GameState.CURRENT_DISTANCE <= level.CriteriumMinDistance * 2) {
				starsNum = 2;
			} else {
				starsNum = 1;
			}
		}
		// Saved under the one-based level number, the same numbering that levelNumValue shows.
		PersistManager.SetStarsForLevel(GameState.CURRENT_LEVEL_NUM + 1, starsNum);
		return starsNum;
	}
	
	/// <summary>
	/// Stars appear at 0.3 s, 1.0 s and 1.5 s. Only the last star shown gets last = true, so
	/// StarsShown fires once.
	/// </summary>
	private void ShowStars() {
		if (starsToShow == 1) {
			AnimateStar(star1, 0.3f, true);
		} else if (starsToShow == 2) {
			AnimateStar(star1, 0.3f, false);
			AnimateStar(star2, starDelay * 2, true);
		} else if (starsToShow == 3) {
			AnimateStar(star1, 0.3f, false);
			AnimateStar(star2, starDelay * 2, false);
			AnimateStar(star3, starDelay * 3, true);
		}
	}

	/// <summary>
	/// With a positive delay, the star is revealed from a coroutine after waiting; otherwise it is
	/// revealed now and iTween's own delay parameter applies. Either way it pops in at ten times
	/// its size, shrinks linearly to 1 over starTime and plays a whoosh.
	/// </summary>
	private void AnimateStar(GameObject star, float delay, bool last) {
		if (delay > 0) {
			StartCoroutine(AnimateStarDelayed(star, delay, last));
		} else {
			star.transform.localScale = new Vector3(10, 10, 10);
			star.SetActive(true);
			if (last) {
				// The tween runs on the star, so oncompletetarget routes the StarsShown callback
				// to this controller instead of the star object.
				iTween.ScaleTo(
					star,
					iTween.Hash(
						"x", 1,
						"y", 1,
						"z", 1,
						"delay", delay,
						"time", starTime,
						"easetype", iTween.EaseType.linear,
						"islocal", true,
						"oncomplete", "StarsShown",
						"oncompletetarget", gameObject,
						"space", Space.Self
					)
				);
			} else {
				iTween.ScaleTo(
					star,
					iTween.Hash(
						"x", 1,
						"y", 1,
						"z", 1,
						"delay", delay,
						"time", starTime,
						"easetype", iTween.EaseType.linear,
						"islocal", true,
						"space", Space.Self
					)
				);
			}
			MusicManager.GetInstance().PlaySound("whoosh_star");
		}
	}
	
	/// <summary>
	/// Same reveal as the immediate branch of AnimateStar, run after waiting delay seconds of
	/// scaled time.
	/// </summary>
	private IEnumerator AnimateStarDelayed(GameObject star, float delay, bool last) {
		yield return new WaitForSeconds(delay);
		star.transform.localScale = new Vector3(10, 10, 10);
		star.SetActive(true);
		if (last) {
			iTween.ScaleTo(
				star,
				iTween.Hash(
					"x", 1,
					"y", 1,
					"z", 1,
					"time", starTime,
					"easetype", iTween.EaseType.linear,
					"islocal", true,
					"oncomplete", "StarsShown",
					"oncompletetarget", gameObject,
					"space", Space.Self
				)
			);
		} else {
			iTween.ScaleTo(
				star,
				iTween.Hash(
					"x", 1,
					"y", 1,
					"z", 1,
					"time", starTime,
					"easetype", iTween.EaseType.linear,
					"islocal", true,
					"space", Space.Self
				)
			);
		}
		MusicManager.GetInstance().PlaySound("whoosh_star");
	}
	
	/// <summary>
	/// Fires when the last star finishes scaling and starts the recount stage.
	/// </summary>
	private void StarsShown() {
		Recalculate();
	}
	
	/// <summary>
	/// All the counters run in parallel from zero with stage 0, so each reports to IncrementDone.
	/// The counting sound plays only when 5 or more coins were collected.
	/// </summary>
	private void CountFieldValues() {
		StartCoroutine(IncrementFieldValue(0f, coinsValue, 0, GameState.COINS_COLLECTED, 0));
		StartCoroutine(IncrementFieldValue(0f, diamondsValue, 0, GameState.DIAMONDS_COLLECTED, 0));
		if (showReward) {
			StartCoroutine(IncrementFieldValue(0f, rewardValue, 0, Level.LEVELS[GameState.CURRENT_LEVEL_NUM].Reward, 0));
		}
		if (GameState.COINS_COLLECTED >= 5) {
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}
	
	/// <summary>
	/// Counts a text field up from startValue by maxValue. Totals under 5 are written at once.
	/// Otherwise the value rises in iterationsNum steps of ceil(maxValue / iterationsNum); for
	/// example, 40 gives steps of 2 every 0.015 s. stage picks what follows: 0 calls IncrementDone,
	/// 1 calls CountingDone, and any other value calls nothing.
	/// </summary>
	private IEnumerator IncrementFieldValue(float delay, tk2dTextMesh textValue, int startValue, int maxValue, int stage) {
		if (delay > 0f) {
			yield return new WaitForSeconds(delay);
		}
		if (startValue + maxValue < 5) {
			textValue.text = "" + (startValue + maxValue);
			textValue.Commit();			
		} else {
			float tempValue = startValue;
			float time = countTime;
			float iterations = iterationsNum;
			float chunkedTime = time / iterations;
			// iterations is a float, so this is float division before Ceil rounds up.
			float chunkedValue = Mathf.Ceil(maxValue / iterations);
			for (int i = 0; i < iterations; i++) {
				tempValue += chunkedValue;
				textValue.text = "" + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
			}
			// Writes the exact total after the steps, since rounded-up steps need not land exactly
			// on it.
			textValue.text = "" + (startValue + maxValue);
			textValue.Commit();
		}
		if (stage == 0) {
			IncrementDone();
		} if (stage == 1) {
			CountingDone();
		}
	}
	
	/// <summary>
	/// Counts a field down from maxValue to 0 with the same step timing, and writes 0 directly when
	/// maxValue is 0. Nothing follows it; the increment running alongside drives the next stage.
	/// </summary>
	private IEnumerator DecrementFieldValue(float delay, tk2dTextMesh textValue, int maxValue) {
		if (delay > 0f) {
			yield return new WaitForSeconds(delay);
		}
		if (maxValue == 0) {
			textValue.text = "" + maxValue;
			textValue.Commit();
		} else {		
			float tempValue = maxValue;
			float time = countTime;
			float iterations = iterationsNum;
			float chunkedTime = time / iterations;
			float chunkedValue = Mathf.Ceil(maxValue / iterations);
			for (int i = 0; i < iterations; i++) {
				tempValue -= chunkedValue;
				textValue.text = "" + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
			}
			textValue.text = "" + 0;
			textValue.Commit();	
		}
	}

	/// <summary>
	/// Stars start only when every stage-0 counter has finished: 3 counters with the reward, 2
	/// without.
	/// </summary>
	private void IncrementDone() {
		incCountIndex ++;
		int countersNum = showReward ? 3 : 2;
		if (incCountIndex == countersNum) {
			ShowStars();
		}
	}
	
	/// <summary>
	/// Drains the reward and diamond fields to zero while the coin field counts up from the
	/// collected coins by the converted diamonds and, if shown, the reward, so it ends at
	/// currencyGained. Only that coin counter uses stage 1, so CountingDone runs once.
	/// </summary>
	private void Recalculate() {
		if (showReward) {
			StartCoroutine(DecrementFieldValue(0f, rewardValue, Level.LEVELS[GameState.CURRENT_LEVEL_NUM].Reward));
		}
		StartCoroutine(DecrementFieldValue(0f, diamondsValue, GameState.DIAMONDS_COLLECTED));
		if (showReward) {
			StartCoroutine(IncrementFieldValue(0f, coinsValue, GameState.COINS_COLLECTED, GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO + Level.LEVELS[GameState.CURRENT_LEVEL_NUM].Reward, 1));
		} else {
			StartCoroutine(IncrementFieldValue(0f, coinsValue, GameState.COINS_COLLECTED, GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO, 1));
		}
		if (GameState.COINS_COLLECTED >= 5) {
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}
	
	/// <summary>
	/// Hides the drained reward and diamond rows, then after 0.5 s slides the coin row to x = 0
	/// over 1 s. oncompletetarget sends AfterCounting here, because the tween runs on the coin row.
	/// </summary>
	private void CountingDone() {
		reward.SetActive(false);
		diamonds.SetActive(false);
		
		iTween.MoveTo(coins, iTween.Hash(
				"x", 0,
				"delay", 0.5f,
				"time", 1.0f,
				"easetype", iTween.EaseType.easeOutBack,
				"islocal", true,
				"oncomplete", "AfterCounting",
				"oncompletetarget", gameObject,
				"space", Space.Self
				));
	}

	/// <summary>
	/// With nothing gained, the meter is set to the final total at once and the buttons appear;
	/// otherwise the coin fly-in does both at its end.
	/// </summary>
	private void AfterCounting() {
		currencyMeter.SetActive(true);
		if (currencyGained > 0) {
			StartCoroutine(AnimateCoinsFlowToCounter());
		} else {
			trashCurrencyValue.text = "" + GameParams.GLOBAL_TRASH_CURRENCY;
			trashCurrencyValue.Commit();
			buttons.SetActive(true);
		}
	}

	/// <summary>
	/// Launches 5 coins 0.1 s apart from the coin icon's position toward the meter's point, each
	/// flying for 0.5 s, with a star burst after each launch. Each coin is sent FanfareCoinDone on
	/// arrival, which FanfareCoinController handles by destroying it.
	/// </summary>
	private IEnumerator AnimateCoinsFlowToCounter() {
		Vector3 startPos = GameUtils.FindChild(coins, "coins_icon").transform.localPosition;
		startPos = new Vector3(startPos.x, startPos.y, SpawnParams.Z_INGAME_MENU - 2f);
		MusicManager.GetInstance().PlaySound("coins_scattering");
		Vector2 destPoint = PortingHelper.GetFlyingCoinsPointUpperRight(currencyMeter);
		for (int i = 0; i < 5; i++) {
			GameObject coin = (GameObject)Instantiate(coinPrefab);
			coin.transform.parent = anchorMiddleCenter;
			coin.transform.localPosition = startPos;
			iTween.MoveTo(coin, iTween.Hash(
					"x", destPoint.x,
					"y", destPoint.y,
					"islocal", true,
					"time", 0.5f,
					"oncomplete", "FanfareCoinDone",
					"oncompletetarget", coin, 
					"space", Space.Self
					));
			yield return new WaitForSeconds(0.1f);
			Fanfare();
		}
		// After the last coin, an interstitial is requested; 0.4 s later the meter shows the full
		// total and the buttons appear.
		InterstitialManager.ShowInterstial("gamegift");
		yield return new WaitForSeconds(0.4f);
		trashCurrencyValue.text = "" + GameParams.GLOBAL_TRASH_CURRENCY;
		trashCurrencyValue.Commit();
		buttons.SetActive(true);
	}

	/// <summary>
	/// Bursts 20 stars from the meter's position. They share anchorUpperRight as parent with the
	/// meter, so the copied local position matches it. Each star moves to a random offset on x and
	/// y within 1 s, ignoring time scale.
	/// </summary>
	private void Fanfare() {
		Vector3 pos = currencyMeter.transform.localPosition;
		pos = new Vector3(pos.x, pos.y, SpawnParams.Z_INGAME_MENU - 2f);
		for (int i = 0; i < 20; i++) {
			GameObject star = (GameObject)Instantiate(fanfareStarPrefab);
			star.transform.parent = anchorUpperRight;
			star.transform.localPosition = pos;
			
			// The integer Range excludes its maximum, so offsets run from -200 to 199.
			float tmpX = pos.x + UnityEngine.Random.Range(-200, 200);
			float tmpY = pos.y + UnityEngine.Random.Range(-200, 200);
			
			iTween.MoveTo(star, iTween.Hash(
					"x", tmpX,
					"y", tmpY,
					"islocal", true,
					"time", 1.0f,
					"ignoretimescale", true,
					"space", Space.Self
					));
		}
	}

	/// <summary>
	/// Number of stage-0 counters finished. It starts at 0 and is compared in IncrementDone.
	/// </summary>
	private int incCountIndex;

	/// <summary>
	/// Advances to the next level index, capped at 29, and unlocks it in one-based numbering. It
	/// then destroys this menu and hands over to GameController.NextLevel.
	/// </summary>
	private void NextLevel() {
		GameState.CURRENT_LEVEL_NUM ++;
		if (GameState.CURRENT_LEVEL_NUM > 29) {
			GameState.CURRENT_LEVEL_NUM = 29;
		}
		PersistManager.SetNewLevelUnlocked(GameState.CURRENT_LEVEL_NUM + 1);
		Destroy(gameObject);
		gameController.NextLevel();
	}
	
	/// <summary>
	/// Opens the Tapjoy offer wall through TapjoyManager.
	/// </summary>
	public void GetCoins() {
		Debug.Log("GET COINS INVOKED");
		tapjoyManager.ShowOffers();
	}
}
