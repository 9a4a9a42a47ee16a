/*
 * Shows a quick-fix armor repair offer during play. Show activates the panel and, after 0.5 s,
 * slides it up if the game is still in the play state on the game screen; once in place, it hides
 * itself after 3 s. While it is visible, Update rechecks that state every 0.3 s and hides the
 * panel as soon as the check fails. A purchase is ignored while the panel is hidden; otherwise it
 * refills armor, deducts the price from the global currency, logs an analytics event and hides the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class InGameStoreController : MonoBehaviour {

	public enum StoreType : int {QUICK_FIX}

	private SpawnController spawnController;
	private GameController gameController;
	
	private float initX;
	private float initY;
	
	private GameObject quickFix;
	private GameObject armor;
	private ArmorController armorController;
	private float checkTime = 0f;
	
	private bool hidden = true;
	
	private void Awake() {
		if (PortingHelper.SCHEME_HD) {
			initY = -313f;
		} else {
			initY = -450f;
		}
		gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		spawnController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<SpawnController>();
		quickFix = GameUtils.FindChild(gameObject, "quick_fix_item");
		
		armor = GameObject.Find("armor");
		armorController = GameObject.Find("armor").GetComponent<ArmorController>();
			
		SetPrices();
	}

	private void SetPrices() {
		tk2dTextMesh itemPrice = GameUtils.FindChild(quickFix, "item_price_value").GetComponent<tk2dTextMesh>();
		itemPrice.text = "" + GameParams.QUICK_FIX_UNIT_PRICE;
		itemPrice.Commit();
	}
	
	/// <summary>
	/// Parks the panel 1.5 screen heights below centre and deactivates it, which is the hidden
	/// state Hide returns to.
	/// </summary>
	public void SetOutOfScreenPosition() {
		transform.localPosition = new Vector3(0, -GScreen.height * 3.0f / 2.0f, SpawnParams.Z_INGAME_MENU);
		gameObject.SetActive(false);
	}

	public void SetupStore(StoreType storeTypeValue) {
		quickFix.SetActive(true);
	}
	
	public void Show() {
		gameObject.SetActive(true);
		StartCoroutine(ShowTimer());
	}

	private bool CanShow() {
		return GameState.CURRENT_STATE == GameState.State.GAME_STATE_PLAY && GameController.SCREEN == GameController.GameScreen.GAME;
	}

	private IEnumerator ShowTimer() {
		yield return new WaitForSeconds(0.5f);
		if (CanShow()) {
			gameObject.SetActive(true);
			hidden = false;
			// The panel slides up to a third of the screen height below centre in 0.3 s, and
			// IngameStoreShown checks the state again on arrival.
			iTween.MoveTo(gameObject, iTween.Hash(
				"y", -GScreen.height / 3.0f,
				"time", 0.3f,
				"easetype", iTween.EaseType.easeOutQuint,
				"islocal", true,
				"oncomplete", "IngameStoreShown",
				"space", Space.Self
			));
		}
	}

	private void IngameStoreShown() {
		if (CanShow()) {
			StartCoroutine(StartTimer());
		} else {
			Hide();
		}
	}

	private void Hide() {
		hidden = true;
		SetOutOfScreenPosition();
	}

	private IEnumerator StartTimer() {
		yield return new WaitForSeconds(3);
		// Skips Hide when a purchase or the Update check has already hidden the panel.
		if (!hidden) {
			Hide();
		}
	}

	private void Update() {
		if (!hidden) {
			checkTime += Time.deltaTime;
			if (checkTime > 0.3f) {
				checkTime = 0;
				if (!CanShow()) {
					// Stops any running slide so its oncomplete cannot fire after the panel is
					// hidden.
					iTween.Stop(gameObject);
					Hide();
				}
			}
		}
	}
	
	public void BuyQuickFix() {
		// Taps during the delay before showing or after hiding do nothing, because hidden stays
		// true in those periods.
		if (hidden) {
			return;
		}
		armorController.FillupArmor();
		BuyItem(GameParams.QUICK_FIX_UNIT_PRICE);
		// The event name has the level index appended, and the level index is also sent as the
		// value.
		GA.API.Design.NewEvent(AnalyticsParams.LEVEL_PAID_QUICKFIX_POWERUP_USED + GameState.CURRENT_LEVEL_NUM, GameState.CURRENT_LEVEL_NUM);
		Hide();
		MusicManager.GetInstance().PlaySound("armor_repair");
	}

	private void BuyItem(int amount) {
		GameParams.GLOBAL_TRASH_CURRENCY -= amount;
		if (GameParams.GLOBAL_TRASH_CURRENCY < 0) {
			GameParams.GLOBAL_TRASH_CURRENCY = 0;
		}
		PersistManager.AddGlobalTrashCurrency(-amount);
	}
}
