/*
 * Runs the result panel shown when an endless run fails. Awake credits the run's coins plus
 * converted diamonds to the saved currency straight away. The panel slides in, and once it arrives
 * the coin, diamond and distance fields count up together. When all three finish, the diamond
 * value is counted out of its field and into the coins, the coins row slides to the centre, and
 * the currency meter is revealed, with or without flying coins. Finally the end buttons appear and
 * the endless best distance is updated.
 */
using System;
using System.Collections;
using UnityEngine;

public class EndlessFailedController : MonoBehaviour
{
	private GameObject buttons;

	private GameObject coins;

	private tk2dTextMesh coinsValue;

	private GameObject diamonds;

	private tk2dTextMesh diamondsValue;

	private GameObject distance;

	private tk2dTextMesh distanceValue;

	private GameObject bestDistanceBadge;

	private Transform cameraTransform;

	private GameObject wrecked;

	private GameObject busted;

	public GameObject fanfareStarPrefab;

	public GameObject currencyMeterPrefab;

	private GameObject currencyMeter;

	private tk2dTextMesh trashCurrencyValue;

	private Transform anchorMiddleCenter;

	private Transform anchorUpperRight;

	public GameObject coinPrefab;

	/// <summary>
	/// Holds the run's total reward in coins: collected coins plus diamonds times the conversion
	/// ratio.
	/// </summary>
	private int currencyGained;

	private float starDelay = 0.5f;

	private float starTime = 0.5f;

	/// <summary>
	/// Sets the duration in seconds of each counting animation, which is split into 15 equal steps.
	/// </summary>
	private float countTime = 0.5f;

	private GameController gameController;

	private TapjoyManager tapjoyManager;

	/// <summary>
	/// Counts how many stage-0 counters have finished; when it reaches 3, Recalculate starts. It is
	/// never reset, so Recalculate runs once per panel.
	/// </summary>
	private int incCountIndex;

	private void Awake()
	{
		this.gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		this.cameraTransform = GameObject.Find(GameParams.MAIN_CAMERA_NAME).transform;
		this.tapjoyManager = GameObject.Find(GameParams.TAPJOY_MANAGER_NAME).GetComponent<TapjoyManager>();
		this.buttons = GameUtils.FindChild(base.gameObject, "buttons");
		this.buttons.SetActive(false);
		this.coins = GameUtils.FindChild(base.gameObject, "coins");
		this.coinsValue = GameUtils.FindChild(this.coins, "coins_value").GetComponent<tk2dTextMesh>();
		this.coinsValue.text = string.Empty;
		this.coinsValue.Commit();
		this.diamonds = GameUtils.FindChild(base.gameObject, "diamonds");
		this.diamondsValue = GameUtils.FindChild(this.diamonds, "diamonds_value").GetComponent<tk2dTextMesh>();
		this.diamondsValue.text = string.Empty;
		this.diamondsValue.Commit();
		this.distance = GameUtils.FindChild(base.gameObject, "distance");
		this.distanceValue = GameUtils.FindChild(this.distance, "distance_value").GetComponent<tk2dTextMesh>();
		this.distanceValue.text = string.Empty;
		this.distanceValue.Commit();
		this.bestDistanceBadge = GameUtils.FindChild(this.distance, "best_distance_badge");
		this.bestDistanceBadge.SetActive(false);
		this.wrecked = GameUtils.FindChild(base.gameObject, "wrecked");
		this.busted = GameUtils.FindChild(base.gameObject, "busted");
		this.wrecked.SetActive(false);
		this.busted.SetActive(false);
		// With a hypothetical ratio of 10, 4 diamonds and 25 coins give 4 × 10 + 25 = 65.
		this.currencyGained = GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO + GameState.COINS_COLLECTED;
		// The reward is saved before any animation, so it stays credited even if the player leaves
		// the panel early.
		PersistManager.AddGlobalTrashCurrency(this.currencyGained);
		this.anchorMiddleCenter = GameUtils.FindChild(this.cameraTransform.gameObject, "anchor_middle_center").transform;
		this.anchorUpperRight = GameUtils.FindChild(this.cameraTransform.gameObject, "anchor_upper_right").transform;
		this.currencyMeter = (UnityEngine.Object.Instantiate(this.currencyMeterPrefab) as GameObject);
		this.currencyMeter.transform.parent = this.anchorUpperRight;
		this.currencyMeter.transform.localPosition = PortingHelper.GetPosForCurrencyMeterUpperRight(this.currencyMeter);
		this.trashCurrencyValue = GameUtils.FindChild(this.currencyMeter, "trash_currency_value").GetComponent<tk2dTextMesh>();
		// The meter first shows the total as it was before the run, so the final write in
		// AfterCounting or AnimateCoinsFlowToCounter visibly raises it by currencyGained.
		this.trashCurrencyValue.text = string.Empty + (GameParams.GLOBAL_TRASH_CURRENCY - this.currencyGained);
		this.trashCurrencyValue.Commit();
		this.currencyMeter.SetActive(false);
		GameController.SetScreen(GameController.GameScreen.NON_BACK_MENU);
	}

	private void Start()
	{
		// Shows only the label matching the fail reason; any other result shows neither label.
		if (GameState.GAME_RESULT == GameState.GameResult.FAIL_DESTROY)
		{
			this.wrecked.SetActive(true);
		}
		else if (GameState.GAME_RESULT == GameState.GameResult.FAIL_BUSTED)
		{
			this.busted.SetActive(true);
		}
		base.transform.localPosition = new Vector3(GScreen.width * 3f / 2f, 0f, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			0,
			"time",
			0.7f,
			"easetype",
			iTween.EaseType.easeOutQuint,
			"islocal",
			true,
			"oncomplete",
			"MenuOnScreen",
			"space",
			Space.Self
		}));
	}

	private void MenuOnScreen()
	{
		MusicManager.GetInstance().PlaySound("level_failed");
		// Switches back to the menu music 2.5 s after the fail sound starts.
		base.StartCoroutine(this.MainThemeTimer());
		this.CountFieldValues();
	}

	private IEnumerator MainThemeTimer()
	{
		yield return new WaitForSeconds(2.5f);
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
	}

	private void CountFieldValues()
	{
		// All three fields count up from 0 with stage 0, so each calls IncrementDone when it
		// finishes. The diamonds field shows the diamonds' value in coins, not their count.
		base.StartCoroutine(this.IncrementFieldValue(0f, this.coinsValue, 0, GameState.COINS_COLLECTED, 0));
		base.StartCoroutine(this.IncrementFieldValue(0f, this.diamondsValue, 0, GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO, 0));
		base.StartCoroutine(this.IncrementFieldValue(0f, this.distanceValue, 0, GameState.CURRENT_DISTANCE, 0));
		// The counting sound plays only for 5 or more coins, the threshold under which
		// IncrementFieldValue writes its total without animating.
		if (GameState.COINS_COLLECTED >= 5)
		{
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}

	private IEnumerator IncrementFieldValue(float delay, tk2dTextMesh textValue, int startValue, int maxValue, int stage)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		// A total below 5 is written at once. Otherwise the value grows in 15 steps of
		// ceil(maxValue / 15), each lasting countTime / 15. Example: maxValue 100 adds 7 per step,
		// reaching startValue + 105 on the last step before the final write sets startValue + 100.
		if (startValue + maxValue < 5)
		{
			textValue.text = string.Empty + (startValue + maxValue);
			textValue.Commit();
		}
		else
		{
			float tempValue = startValue;
			float time = this.countTime;
			float iterations = 15f;
			float chunkedTime = time / iterations;
			float chunkedValue = Mathf.Ceil(maxValue / iterations);
			int i = 0;
			while (i < iterations)
			{
				tempValue += chunkedValue;
				textValue.text = string.Empty + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
				i++;
			}
			textValue.text = string.Empty + (startValue + maxValue);
			textValue.Commit();
		}
		// The stage says what follows: stage 0 counts toward the three-field gate, and stage 1 is
		// the coin recount that ends the sequence.
		if (stage == 0)
		{
			this.IncrementDone();
		}
		if (stage == 1)
		{
			this.CountingDone();
		}
	}

	private IEnumerator DecrementFieldValue(float delay, tk2dTextMesh textValue, int maxValue)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		// Counts down in the same 15 steps. The last step can pass below zero, as with 100
		// stepping by 7, before the final write sets 0.
		if (maxValue == 0)
		{
			textValue.text = string.Empty + maxValue;
			textValue.Commit();
		}
		else
		{
			float tempValue = maxValue;
			float time = this.countTime;
			float iterations = 15f;
			float chunkedTime = time / iterations;
			float chunkedValue = Mathf.Ceil(maxValue / iterations);
			int i = 0;
			while (i < iterations)
			{
				tempValue -= chunkedValue;
				textValue.text = string.Empty + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
				i++;
			}
			textValue.text = string.Empty + 0;
			textValue.Commit();
		}
	}

	private void IncrementDone()
	{
		this.incCountIndex++;
		if (this.incCountIndex == 3)
		{
			this.Recalculate();
		}
	}

	private void Recalculate()
	{
		base.StartCoroutine(this.DecrementFieldValue(0f, this.diamondsValue, GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO));
		// Runs at the same time as the diamond countdown above, with the same duration. Coins
		// count up from COINS_COLLECTED by the diamond value, and stage 1 leads to CountingDone.
		base.StartCoroutine(this.IncrementFieldValue(0f, this.coinsValue, GameState.COINS_COLLECTED, GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO, 1));
		if (GameState.COINS_COLLECTED >= 5)
		{
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}

	private void CountingDone()
	{
		this.diamonds.SetActive(false);
		// With the diamonds row hidden, the coins row slides to the centre. AfterCounting is
		// called on this panel, not on the coins object, once the slide ends.
		iTween.MoveTo(this.coins, iTween.Hash(new object[]
		{
			"x",
			0,
			"delay",
			0.1f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.easeOutBack,
			"islocal",
			true,
			"oncomplete",
			"AfterCounting",
			"oncompletetarget",
			base.gameObject,
			"space",
			Space.Self
		}));
	}

	private void AfterCounting()
	{
		this.currencyMeter.SetActive(true);
		// A reward over 10 gets the flying-coin animation, which shows the buttons itself when it
		// ends. A smaller reward updates the meter and shows the buttons at once.
		if (this.currencyGained > 10)
		{
			base.StartCoroutine(this.AnimateCoinsFlowToCounter());
		}
		else
		{
			this.trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
			this.trashCurrencyValue.Commit();
			this.buttons.SetActive(true);
		}
		float endlessBestDistance = PersistManager.GetEndlessBestDistance();
		// A new endless record is saved, its badge is punched into view, and a trophy is queued
		// for the menu.
		if (GameState.CURRENT_DISTANCE > endlessBestDistance)
		{
			PersistManager.SetEndlessBestDistance(GameState.CURRENT_DISTANCE);
			this.PunchObject(this.bestDistanceBadge);
			PersistManager.AddTrophyToShowOnMenu();
		}
	}

	private IEnumerator AnimateCoinsFlowToCounter()
	{
		Vector3 startPos = GameUtils.FindChild(this.coins, "coins_icon").transform.localPosition;
		startPos = new Vector3(startPos.x, startPos.y, SpawnParams.Z_INGAME_MENU - 2f);
		MusicManager.GetInstance().PlaySound("coins_scattering");
		Vector2 destPoint = PortingHelper.GetFlyingCoinsPointUpperRight(this.currencyMeter);
		// Launches five coins 0.1 s apart, each flying to the meter over 0.5 s with a star burst
		// as it leaves. After an interstitial and a 0.4 s wait, the meter shows the new total and
		// the buttons appear.
		for (int i = 0; i < 5; i++)
		{
			GameObject coin = UnityEngine.Object.Instantiate(this.coinPrefab) as GameObject;
			coin.transform.parent = this.anchorMiddleCenter;
			coin.transform.localPosition = startPos;
			iTween.MoveTo(coin, iTween.Hash(new object[]
			{
				"x",
				destPoint.x,
				"y",
				destPoint.y,
				"islocal",
				true,
				"time",
				0.5f,
				"oncomplete",
				"FanfareCoinDone",
				"oncompletetarget",
				coin,
				"space",
				Space.Self
			}));
			yield return new WaitForSeconds(0.1f);
			this.Fanfare();
		}
		InterstitialManager.ShowInterstial(string.Empty);
		yield return new WaitForSeconds(0.4f);
		this.trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
		this.trashCurrencyValue.Commit();
		this.buttons.SetActive(true);
	}

	private void Fanfare()
	{
		Vector3 localPosition = this.currencyMeter.transform.localPosition;
		localPosition = new Vector3(localPosition.x, localPosition.y, SpawnParams.Z_INGAME_MENU - 2f);
		// Scatters 20 stars from the meter. The integer Random.Range overload gives offsets from
		// −200 to 199 on each axis, and ignoretimescale keeps the burst moving even if the game's
		// time scale is changed.
		for (int i = 0; i < 20; i++)
		{
			GameObject star = UnityEngine.Object.Instantiate(this.fanfareStarPrefab) as GameObject;
			star.transform.parent = this.anchorUpperRight;
			star.transform.localPosition = localPosition;
			float x = localPosition.x + UnityEngine.Random.Range(-200, 200);
			float y = localPosition.y + UnityEngine.Random.Range(-200, 200);
			iTween.MoveTo(star, iTween.Hash(new object[]
			{
				"x",
				x,
				"y",
				y,
				"islocal",
				true,
				"time",
				1f,
				"ignoretimescale",
				true,
				"space",
				Space.Self
			}));
		}
	}

	private void Restart()
	{
		// Hides the buttons first, so they can't be pressed again while the gameplay scene
		// reloads.
		this.buttons.SetActive(false);
		this.RestartGame();
	}

	private void RestartGame()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		this.gameController.ShowLoading();
		LevelLoader.LoadLevel("gameplay");
	}

	private void NoFuel()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		this.gameController.ShowLoading();
		LevelLoader.LoadLevel("gameplay");
	}

	private void GoToMenu()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		this.gameController.ShowLoading();
		LevelLoader.LoadLevel("main_menu");
	}

	public void PunchObject(GameObject go)
	{
		go.SetActive(true);
		iTween.PunchScale(go, iTween.Hash(new object[]
		{
			"x",
			1.5f,
			"y",
			1.5f,
			"z",
			1.5f,
			"time",
			0.7f,
			"easetype",
			iTween.EaseType.linear,
			"islocal",
			true,
			"space",
			Space.Self
		}));
	}

	/// <summary>
	/// Logs the call and opens the Tapjoy offer wall.
	/// </summary>
	public void GetCoins()
	{
		Debug.Log("GET COINS INVOKED");
		this.tapjoyManager.ShowOffers();
	}
}
