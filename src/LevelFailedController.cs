/*
 * Runs the level-failed screen: Awake credits this level's coins, plus the coin value of its
 * diamonds, to the stored total, and the panel slides in before the result is animated. Counting
 * has two phases: first both fields count up, and once both finish (tracked by incCountIndex) the
 * diamond field counts down while the coin field rises to the combined sum. The coin panel then
 * centres, the currency meter and fuel gauge appear, and coins may fly to the meter; only after
 * that are the buttons shown. Restart goes through the fuel gauge when the energy system is on,
 * and otherwise reloads gameplay directly.
 */
using UnityEngine;
using System.Collections;

public class LevelFailedController : MonoBehaviour
{
	private GameObject buttons;
	private GameObject coins;
	private tk2dTextMesh coinsValue;
	private GameObject diamonds;
	private tk2dTextMesh diamondsValue;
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
	private int currencyGained;
	public GameObject fuelPrefab;
	private GameObject fuel;
	private FuelController fuelController;
	
	private float starDelay = 0.5f;
	/// <summary>
	/// Kept for the record; no method in this class reads it.
	/// </summary>
	private float starTime = 0.5f; //NOT USED ANY MORE
	/// <summary>
	/// Total duration of one count animation; IncrementFieldValue and DecrementFieldValue split it
	/// into 15 waits of about 0.033 s.
	/// </summary>
	private float countTime = 0.5f;
	
	private GameController gameController;
	private TapjoyManager tapjoyManager;

	void Awake()
	{
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		cameraTransform = GameObject.Find(GameParams.MAIN_CAMERA_NAME).transform;
		
		tapjoyManager = GameObject.Find(GameParams.TAPJOY_MANAGER_NAME).GetComponent<TapjoyManager>();
		
		// Buttons stay hidden until the counting and coin animations end, so Restart and GoToMenu
		// cannot fire mid-animation.
		buttons = GameUtils.FindChild(gameObject, "buttons");
		buttons.SetActive(false);
		coins = GameUtils.FindChild(gameObject, "coins");
		coinsValue = GameUtils.FindChild(coins, "coins_value").GetComponent<tk2dTextMesh>();
		diamonds = GameUtils.FindChild(gameObject, "diamonds");
		diamondsValue = GameUtils.FindChild(diamonds, "diamonds_value").GetComponent<tk2dTextMesh>();
		
		coinsValue.text = string.Empty;
		coinsValue.Commit();
		
		diamondsValue.text = string.Empty;
		diamondsValue.Commit();
		
		
		wrecked = GameUtils.FindChild(gameObject, "wrecked");
		busted = GameUtils.FindChild(gameObject, "busted");
		// Start re-enables at most one of these from GAME_RESULT; any other result leaves both
		// hidden.
		wrecked.SetActive(false);
		busted.SetActive(false);
		
		// The reward is credited here in Awake, before any animation, so it is stored even if the
		// player leaves early. For example, with a ratio of 10, 3 diamonds and 12 coins give 42.
		currencyGained = GameState.DIAMONDS_COLLECTED * GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO + GameState.COINS_COLLECTED;
		PersistManager.AddGlobalTrashCurrency(currencyGained);
		
		anchorMiddleCenter = GameUtils.FindChild(cameraTransform.gameObject, "anchor_middle_center").transform;
		anchorUpperRight = GameUtils.FindChild(cameraTransform.gameObject, "anchor_upper_right").transform;
		
		//Currency meter setup
		currencyMeter = Instantiate(currencyMeterPrefab) as GameObject;
		currencyMeter.transform.parent = anchorUpperRight;
		currencyMeter.transform.localPosition = PortingHelper.GetPosForCurrencyMeterUpperRight(currencyMeter);

		trashCurrencyValue = GameUtils.FindChild(currencyMeter, "trash_currency_value").GetComponent<tk2dTextMesh>();
		
		trashCurrencyValue.text = string.Empty + (GameParams.GLOBAL_TRASH_CURRENCY - currencyGained); //We must only count currency gained in this level!
		trashCurrencyValue.Commit();
		// The meter stays hidden until AfterCounting.
		currencyMeter.SetActive(false);
		
		// fuel and fuelController exist only when this check passed, so every later use sits
		// behind the same check.
		if(PlayerFlowManager.CanShowEnergySystem())
		{
			fuel = Instantiate(fuelPrefab) as GameObject;
			fuelController = fuel.GetComponent<FuelController>();
			fuel.transform.parent = anchorMiddleCenter;
			fuel.transform.localPosition = new Vector3(-290, 590, SpawnParams.Z_INGAME_MENU - 1);
			fuel.SetActive(false);
			// These callbacks are how Restart's UseFuel call leads to RestartGame or NoFuel.
			fuelController.fuelUsedComplete = RestartGame;
            fuelController.noFuelComplete = NoFuel;
		}
		

		GameController.SetScreen(GameController.GameScreen.NON_BACK_MENU);
	}

	private void Start () 
	{
		
		if(GameState.GAME_RESULT == GameState.GameResult.FAIL_DESTROY)
		{
			wrecked.SetActive(true);
		}
		else if(GameState.GAME_RESULT == GameState.GameResult.FAIL_BUSTED)
		{
			busted.SetActive(true);
		}
		
		// The panel starts one and a half screen widths to the right and eases to x = 0 in 0.7 s,
		// and iTween then sends MenuOnScreen to this object.
		transform.localPosition = new Vector3(GScreen.width*3/2, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, 
			"time", 0.7f, 
			"easetype", iTween.EaseType.easeOutQuint, 
			"islocal", true,
			"oncomplete", "MenuOnScreen",
			"space", Space.Self));
	}

	private void MenuOnScreen()
	{
		StartCoroutine(MainThemeTimer());
		// Both coroutines start with stage 0, so each reports to IncrementDone when it finishes.
		CountFieldValues();
	}
	
	private IEnumerator MainThemeTimer()
	{
		yield return new WaitForSeconds(1f);
		MusicManager.GetInstance().PlayMusic(MusicManager.MusicType.MENU_THEME);
	}

	private void CountFieldValues()
	{
		StartCoroutine(IncrementFieldValue(0, coinsValue, 0, GameState.COINS_COLLECTED, 0));
		StartCoroutine(IncrementFieldValue(0, diamondsValue, 0, GameState.DIAMONDS_COLLECTED*GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO, 0));
		
		// The sound depends only on the coin count, which matches the threshold below which the
		// coin field skips animating.
		if(GameState.COINS_COLLECTED >= 5)
		{
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}

	/// <summary>
	/// Counts textValue from startValue up to startValue + maxValue, then calls IncrementDone for
	/// stage 0 or CountingDone for stage 1; any other stage calls neither.
	/// </summary>
	private IEnumerator IncrementFieldValue(float delay, tk2dTextMesh textValue, int startValue, int maxValue, int stage)
	{
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		
		// Small totals are written at once with no animation, but the stage callback still runs
		// below.
		if(startValue + maxValue < 5)
		{
			textValue.text = string.Empty + (startValue + maxValue);
			textValue.Commit();
		}
		else
		{
			float tempValue = startValue;
			float time = countTime;
			const float iterations = 15;
			float chunkedTime = time / iterations;
			// The int is divided by a float, so 40 / 15 = 2.67, which rounds up to a step of 3.
			// After 15 steps the Min caps the value at 40 instead of 45.
			float chunkedValue = Mathf.Ceil(maxValue/iterations);
			
			for(int i=0; i<iterations; ++i)
			{
				tempValue = Mathf.Min(tempValue + chunkedValue, startValue + maxValue);
				textValue.text = string.Empty + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
			}
			
			// Writes the exact total in case the steps fell short.
			textValue.text = string.Empty + (startValue + maxValue);
			textValue.Commit();
		}
		
		if(stage == 0)
		{
			IncrementDone();
		}
		if(stage == 1)
		{
			CountingDone();
		}
	}
	
	/// <summary>
	/// Counts textValue down from maxValue to 0; unlike IncrementFieldValue it calls nothing when
	/// it finishes.
	/// </summary>
	private IEnumerator DecrementFieldValue(float delay, tk2dTextMesh textValue, int maxValue)
	{
		if(delay > 0)
		{
			yield return new WaitForSeconds(delay);
		}
		
		if(maxValue == 0)
		{
			textValue.text = string.Empty + maxValue;
			textValue.Commit();
		}
		else
		{
			float tempValue = maxValue;
			float time = countTime;
			const float iterations = 15;
			float chunkedTime = time / iterations;
			// Step size is rounded up, so values under 15 step by 1; the Max below stops the count
			// at zero.
			float chunkedValue = Mathf.Ceil(maxValue/iterations);
			
			for(int i=0; i<iterations; ++i)
			{
				tempValue = Mathf.Max(tempValue - chunkedValue, 0);
				textValue.text = string.Empty + tempValue;
				textValue.Commit();
				yield return new WaitForSeconds(chunkedTime);
			}
			
			textValue.text = string.Empty + 0;
			textValue.Commit();
		}
	}
	
	private void IncrementDone()
	{
		incCountIndex++;
		// Recalculate runs once, only after both stage-0 count-ups have finished.
		if(incCountIndex == 2)
		{
			Recalculate();
		}
	}
	
	private int incCountIndex = 0;
	
	private void Recalculate()
	{
		// The diamond field counts down from the diamonds' coin value while the coin field rises by
		// that amount to the combined total.
		StartCoroutine(DecrementFieldValue(0, diamondsValue, GameState.DIAMONDS_COLLECTED*GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO));
		// This is the only stage-1 call, so the end of the coin count-up, not the diamond
		// countdown, drives CountingDone. Both use countTime, so they end at about the same time.
		StartCoroutine(IncrementFieldValue(0, coinsValue, GameState.COINS_COLLECTED, GameState.DIAMONDS_COLLECTED*GameParams.DIAMOND_TO_COIN_CONVERTION_RATIO, 1));
		
		if(GameState.COINS_COLLECTED >= 5)
		{
			MusicManager.GetInstance().PlaySound("calculating_points");
		}
	}

	private void CountingDone()
	{
		diamonds.SetActive(false);
		
		// oncompletetarget sends AfterCounting to this controller rather than to the coins object
		// being moved.
		iTween.MoveTo(coins, iTween.Hash("x", 0, 
			"delay", 0.1f,
			"time", 1f, 
			"easetype", iTween.EaseType.easeOutBack, 
			"islocal", true,
			"oncomplete", "AfterCounting",
			"oncompletetarget", gameObject,
			"space", Space.Self));
	}

	private void AfterCounting()
	{
		currencyMeter.SetActive(true);
		if(PlayerFlowManager.CanShowEnergySystem())
		{
			fuel.SetActive(true);
		}

		// A gain of 10 or less skips the flying coins; either way the meter shows the full total
		// before the buttons appear.
		if(currencyGained > 10)
		{		
			StartCoroutine(AnimateCoinsFlowToCounter());
		}
		else
		{
			trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
			trashCurrencyValue.Commit();
			buttons.SetActive(true);
		}
	}
	
	private IEnumerator AnimateCoinsFlowToCounter()
	{
		Vector3 startPos = GameUtils.FindChild(coins, "coins_icon").transform.localPosition;
		startPos = new Vector3(startPos.x, startPos.y, SpawnParams.Z_INGAME_MENU-2);
		
		MusicManager.GetInstance().PlaySound("coins_scattering");

        Vector2 destPoint = PortingHelper.GetFlyingCoinsPointUpperRight(currencyMeter);
		
		// Five coins are launched 0.1 s apart, and each launch triggers a Fanfare of 20 stars.
		for(int i=0; i<5; ++i)
		{
			GameObject coin = Instantiate(coinPrefab) as GameObject;
			coin.transform.parent = anchorMiddleCenter;
			coin.transform.localPosition = startPos;
            
			iTween.MoveTo(coin, iTween.Hash("x", destPoint.x, 
				"y", destPoint.y,
				"islocal", true, 
				"time", 0.5f, 
				"oncomplete", "FanfareCoinDone",
				"oncompletetarget", coin,
				"space", Space.Self));
			
			yield return new WaitForSeconds(0.1f);
			Fanfare();
		}
		
		// The interstitial is shown only after level 3.
		if(GameState.CURRENT_LEVEL_NUM > 3)
		{
			InterstitialManager.ShowInterstial("gamegift");
		}
		
		// The wait lets the last coin finish its 0.5 s flight before the final total appears.
		yield return new WaitForSeconds(0.4f);
		trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
		trashCurrencyValue.Commit();
		buttons.SetActive(true);
	}
	
	private void Fanfare()
	{
		// Stars share anchorUpperRight with the meter, so the meter's local position is a valid
		// start point for them.
		Vector3 currencyMeterPos = currencyMeter.transform.localPosition;
		currencyMeterPos = new Vector3(currencyMeterPos.x, currencyMeterPos.y, SpawnParams.Z_INGAME_MENU-2);
		
		for(int i=0; i<20; ++i)
		{
			GameObject star = Instantiate(fanfareStarPrefab) as GameObject;
			star.transform.parent = anchorUpperRight;
			star.transform.localPosition = currencyMeterPos;
			
			// The integer Random.Range gives offsets from -200 to 199.
			float tempX = currencyMeterPos.x + Random.Range(-200, 200);
			float tempY = currencyMeterPos.y + Random.Range(-200, 200);
			
			iTween.MoveTo(star, iTween.Hash("x", tempX, 
				"y", tempY, 
				"islocal", true, 
				"time", 1f, 
				"ignoretimescale", true,
				"space", Space.Self));
		}
	}
	
	private void Restart()
	{

		// Hiding the buttons blocks a second press while fuel is used or the scene loads.
		buttons.SetActive(false);
		
		if(PlayerFlowManager.CanShowEnergySystem())
		{
			fuelController.UseFuel();
		}
		else
		{
			RestartGame();
		}
	}
	
	private void RestartGame()
	{
		
		// This flag is set only on this path; NoFuel loads the same scene without it.
		StartLevelController.AFTER_LEVEL_FAILED = true;
		GameObject.Destroy(gameObject);
		gameController.ShowLoading();
		LevelLoader.LoadLevel("gameplay");
	}
    private void NoFuel()
    {
        Debug.Log("NoFuel !!");
        GameObject.Destroy(gameObject);
        gameController.ShowLoading();
        LevelLoader.LoadLevel("gameplay");
    }
	
	private void GoToMenu()
	{
		
		GameObject.Destroy(gameObject);
		gameController.ShowLoading();
		LevelLoader.LoadLevel("episodes");
	}
	
	public void GetCoins()
	{
		Debug.Log("GET COINS INVOKED");
		// Opens the offer wall.
		tapjoyManager.ShowOffers();
	}
}
