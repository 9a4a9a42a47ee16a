/*
 * Offers a paid revive alongside a shrinking countdown bar. Awake sets the price, adds a currency
 * meter and colours the price by whether the player can afford it. When the slide-in completes,
 * the bar starts; FixedUpdate shrinks it, and Exit runs when it empties. Revive either spends
 * coins and resumes play or opens offers. ResetProgressValue re-arms Revive and may refill the
 * bar, while doRevive and doExit stop each action from repeating.
 */
using UnityEngine;

public class ReviveController : MonoBehaviour
{
	public GameObject currencyMeterPrefab;
	private GameObject currencyMeter;
	private tk2dTextMesh trashCurrencyValue;
	
	private tk2dClippedSprite progressSprite;
	private float progressValue = 1;
	
	private tk2dTextMesh revivePrice;
	private Color reviveGreenColor;
	private GameObject reviveNeedCoins;
	
	private Transform cameraTransform;
	private GameController gameController;
	private TapjoyManager tapjoyManager;

	private int revivePriceValue;
	private float refreshDelta = 0;
	private float barDelta = 0;
	private bool doProgress = false;
	private bool doRevive = false;
	private bool doExit = false;
	
	void Awake()
	{
		cameraTransform = GameObject.Find(GameParams.MAIN_CAMERA_NAME).transform;
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		
		progressSprite = GameUtils.FindChild(gameObject, "revive_value").GetComponent<tk2dClippedSprite>();
		revivePrice = GameUtils.FindChild(gameObject, "item_price_value").GetComponent<tk2dTextMesh>();
		// The price grows with consecutive revives: the first costs one unit price, and the next
		// in a row costs two.
		revivePriceValue = GameParams.REVIVE_UNIT_PRICE*(GameState.REVIVES_IN_ROW+1);
		revivePrice.text = string.Empty + revivePriceValue;
		// Keeps the prefab's own colour so UpdateTrashCurrency can restore it after showing red.
		reviveGreenColor = revivePrice.color;
		reviveNeedCoins = GameUtils.FindChild(gameObject, "item_need_coins");
		revivePrice.Commit();
		
		Transform anchorUpperRight = GameUtils.FindChild(cameraTransform.gameObject, "anchor_upper_right").transform;
		currencyMeter = Instantiate(currencyMeterPrefab) as GameObject;
		currencyMeter.transform.parent = anchorUpperRight;
		currencyMeter.transform.localPosition = PortingHelper.GetPosForCurrencyMeterUpperRight(currencyMeter);
		currencyMeter.SetActive(true);
		
		trashCurrencyValue = GameUtils.FindChild(currencyMeter, "trash_currency_value").GetComponent<tk2dTextMesh>();
		UpdateTrashCurrency();
		
		GameController.SetScreen(GameController.GameScreen.REVIVE_MENU);
	}

	private void Start ()
	{
		tapjoyManager = GameObject.Find(GameParams.TAPJOY_MANAGER_NAME).GetComponent<TapjoyManager>();
		progressSprite.ClipRect = new Rect(0, 0, progressValue, 1);
		
		transform.localPosition = new Vector3(GScreen.width*3/2, 0, SpawnParams.Z_INGAME_MENU);
		iTween.MoveTo(gameObject, iTween.Hash("x", 0, 
			"time", 0.7f, 
			"easetype", iTween.EaseType.easeOutQuint, 
			"islocal", true,
			"oncomplete", "StartProgress",
			"space", Space.Self));
	}

	public void StartProgress()
	{
		doProgress = true;
	}
	
	private void FixedUpdate()
	{
		if(!doProgress) {return;}
		UpdateProgress();
	}
	
	private void UpdateProgress()
	{
		// Each fixed step removes 0.003, so a full bar empties in about 334 steps.
		progressValue -= 0.003f;
		if(progressValue <= 0)
		{
			doProgress = false;
			Exit();
		}
		else
		{
			progressSprite.ClipRect = new Rect(0, 0, progressValue, 1);
		}
	}

	public void Exit()
	{
		// Guards against the timer and a button both calling Exit.
		if(doExit) {return;}
		doExit = true;
		
		gameController.ShowLevelFailedMenu();
		GameObject.Destroy(gameObject);
		// The meter hangs under the camera anchor, not this panel, so it has to be destroyed on
		// its own.
		GameObject.Destroy(currencyMeter);
	}
	
	public void Revive()
	{
		if(doRevive) {return;}
		// The flag is also set when the player cannot pay, so later taps do nothing until
		// ResetProgressValue clears it.
		doRevive = true;
		
		if(GameParams.GLOBAL_TRASH_CURRENCY >= revivePriceValue)
		{
			PersistManager.AddGlobalTrashCurrency(-revivePriceValue);
			GameState.REVIVES_IN_ROW ++;
			trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
			trashCurrencyValue.Commit();
			
			gameController.ReviveGame();
			GameObject.Destroy(gameObject);
			GameObject.Destroy(currencyMeter);
		}
		else
		{
			tapjoyManager.ShowOffers();
		}
	}
	
	/// <summary>
	/// Refreshes the balance and shows the need-coins hint and red price only when the balance is
	/// below the price.
	/// </summary>
	public void UpdateTrashCurrency()
	{
		trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
		trashCurrencyValue.Commit();
		
		if(GameParams.GLOBAL_TRASH_CURRENCY >= revivePriceValue)
		{
			reviveNeedCoins.SetActive(false);
			revivePrice.color = reviveGreenColor;
		}
		else
		{
			reviveNeedCoins.SetActive(true);
			revivePrice.color = Color.red;
		}
	}
	
	public void ResetProgressValue()
	{
		doRevive = false;
		Debug.Log("ResetProgressValue 1");
		// A bar at 0.1 or less is not refilled and keeps counting down to Exit.
		if(progressValue > 0.1f)
		{
			Debug.Log("ResetProgressValue 2");
			progressValue = 1;
		}
	}
}
