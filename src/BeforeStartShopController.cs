/*
 * Runs the pre-run booster shop panel, which offers goggles, magnet and anti-radar boosters. Awake
 * caches the panel's children by name, writes the prices, shows the player's currency and switches
 * the game screen to POWER_UP_MENU. Start slides the panel in and picks a layout: the level 1
 * goggles/magnet tutorial, the level 7 anti-radar tutorial, or a normal visit where a persisted
 * counter can make every booster free. Each Buy method grants a booster for the tutorial, for a
 * free round or for enough currency, and otherwise opens Tapjoy offers. Granting a booster sets a
 * static GameState flag and shows a HUD icon through GameController.
 */
using System;
using UnityEngine;

public class BeforeStartShopController : MonoBehaviour
{
	public enum Type
	{
		GOGGLES,
		GOGGLES_MAGNET,
		ALL
	}

	private GameController gameController;

	private GameObject currencyMeter;

	private tk2dTextMesh trashCurrencyValue;

	private GameObject gogglesPowerup;

	private GameObject gogglesItemPrice;

	private tk2dTextMesh gogglesItemPriceValue;

	private GameObject gogglesItemFree;

	private GameObject gogglesItemNeedCoins;

	private GameObject tickGoggles;

	private GameObject magnetPowerup;

	private GameObject magnetItemPrice;

	private tk2dTextMesh magnetItemPriceValue;

	private GameObject magnetItemFree;

	private GameObject magnetItemNeedCoins;

	private GameObject tickMagnet;

	private GameObject antiRadarPowerup;

	private GameObject antiRadarItemPrice;

	private tk2dTextMesh antiRadarItemPriceValue;

	private GameObject antiRadarItemFree;

	private GameObject antiRadarItemNeedCoins;

	private GameObject tickAntiRadar;

	private TapjoyManager tapjoyManager;

	/// <summary>
	/// Holds the price colour as authored on the goggles price label. Awake captures it before
	/// anything can turn a price red, so UpdatePrices can restore the original colour later.
	/// </summary>
	private Color greenColor;

	/// <summary>
	/// Decided once in Start from the persisted counter. While true, every Buy method grants its
	/// booster without charging, and UpdatePrices hides the need-coins markers.
	/// </summary>
	private bool powerupsForFree;

	private BeforeStartShopController.Type _type = BeforeStartShopController.Type.ALL;

	public BeforeStartShopController.Type TypeValue
	{
		get
		{
			return this._type;
		}
		set
		{
			this._type = value;
		}
	}

	private void Awake()
	{
		// Every child lookup below goes by exact object name in the panel prefab. If a child is
		// renamed, the chained FindChild or GetComponent call fails while Awake is still running.
		this.gameController = GameObject.Find(GameParams.GAME_CONTROLLER_NAME).GetComponent<GameController>();
		this.gogglesPowerup = GameUtils.FindChild(base.gameObject, "goggle_booster");
		this.gogglesItemPrice = GameUtils.FindChild(this.gogglesPowerup, "item_price");
		this.gogglesItemPriceValue = GameUtils.FindChild(this.gogglesItemPrice, "item_price_value").GetComponent<tk2dTextMesh>();
		this.greenColor = this.gogglesItemPriceValue.color;
		this.gogglesItemFree = GameUtils.FindChild(this.gogglesPowerup, "item_free");
		this.gogglesItemNeedCoins = GameUtils.FindChild(this.gogglesPowerup, "item_need_coins");
		this.tickGoggles = GameUtils.FindChild(this.gogglesPowerup, "tick");
		this.magnetPowerup = GameUtils.FindChild(base.gameObject, "magnet_booster");
		this.magnetItemPrice = GameUtils.FindChild(this.magnetPowerup, "item_price");
		this.magnetItemPriceValue = GameUtils.FindChild(this.magnetItemPrice, "item_price_value").GetComponent<tk2dTextMesh>();
		this.magnetItemFree = GameUtils.FindChild(this.magnetPowerup, "item_free");
		this.magnetItemNeedCoins = GameUtils.FindChild(this.magnetPowerup, "item_need_coins");
		this.tickMagnet = GameUtils.FindChild(this.magnetPowerup, "tick");
		this.antiRadarPowerup = GameUtils.FindChild(base.gameObject, "anti_radar_booster");
		this.antiRadarItemPrice = GameUtils.FindChild(this.antiRadarPowerup, "item_price");
		this.antiRadarItemPriceValue = GameUtils.FindChild(this.antiRadarItemPrice, "item_price_value").GetComponent<tk2dTextMesh>();
		this.antiRadarItemFree = GameUtils.FindChild(this.antiRadarPowerup, "item_free");
		this.antiRadarItemNeedCoins = GameUtils.FindChild(this.antiRadarPowerup, "item_need_coins");
		this.tickAntiRadar = GameUtils.FindChild(this.antiRadarPowerup, "tick");
		this.currencyMeter = GameUtils.FindChild(base.gameObject, "gp_currency_meter");
		this.trashCurrencyValue = GameUtils.FindChild(this.currencyMeter, "trash_currency_value").GetComponent<tk2dTextMesh>();
		// Ticks and need-coins markers start hidden. A tick appears only after a grant, through
		// PunchTick, and UpdatePrices turns the markers back on when a booster is unaffordable.
		this.tickGoggles.SetActive(false);
		this.tickMagnet.SetActive(false);
		this.tickAntiRadar.SetActive(false);
		this.gogglesItemNeedCoins.SetActive(false);
		this.magnetItemNeedCoins.SetActive(false);
		this.antiRadarItemNeedCoins.SetActive(false);
		// SetPrices must fill the price texts before UpdatePrices colours them. powerupsForFree is
		// still false at this point, so the paid branch runs here; Start calls UpdatePrices again
		// once the free decision is made.
		this.SetPrices();
		this.UpdateTrashCurrency();
		this.UpdatePrices();
		GameController.SetScreen(GameController.GameScreen.POWER_UP_MENU);
	}

	private void Start()
	{
		// The Tapjoy manager is looked up only in Start. The Buy methods use it when the player
		// can't pay, so they rely on Start having run first.
		this.tapjoyManager = GameObject.Find(GameParams.TAPJOY_MANAGER_NAME).GetComponent<TapjoyManager>();
		if (PortingHelper.SCHEME_HD)
		{
			// Places the panel one and a half screen widths to the right, off screen. The HD
			// scheme uses a lower vertical offset.
			base.transform.localPosition = new Vector3(GScreen.width * 3f / 2f, -180f, SpawnParams.Z_INGAME_MENU);
		}
		else
		{
			base.transform.localPosition = new Vector3(GScreen.width * 3f / 2f, -100f, SpawnParams.Z_INGAME_MENU);
		}
		// Slides the panel to local x = 0 over 0.7 s, leaving its y and z where they are.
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
		if (GameState.GAMEPLAY == GameState.GameMode.NORMAL)
		{
			// On level 1 with flow tutorial 3 unfinished, goggles and magnet move to the two-slot
			// positions and both show as free. The magnet, the anti-radar booster, the currency
			// meter and the exit button are hidden; BuyGogglesPowerup reveals the magnet again.
			if (GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3))
			{
				if (PortingHelper.SCHEME_HD)
				{
					this.gogglesPowerup.transform.localPosition = new Vector3(-120f, -70f, this.gogglesPowerup.transform.localPosition.z);
					this.magnetPowerup.transform.localPosition = new Vector3(120f, -70f, this.magnetPowerup.transform.localPosition.z);
				}
				else
				{
					this.gogglesPowerup.transform.localPosition = new Vector3(-80f, -40f, this.gogglesPowerup.transform.localPosition.z);
					this.magnetPowerup.transform.localPosition = new Vector3(80f, -40f, this.magnetPowerup.transform.localPosition.z);
				}
				this.gogglesItemPrice.SetActive(false);
				this.gogglesItemNeedCoins.SetActive(false);
				this.gogglesItemFree.SetActive(true);
				this.magnetItemPrice.SetActive(false);
				this.magnetItemNeedCoins.SetActive(false);
				this.magnetItemFree.SetActive(true);
				this.magnetPowerup.SetActive(false);
				this.antiRadarPowerup.SetActive(false);
				this.currencyMeter.SetActive(false);
				GameUtils.FindChild(base.gameObject, "exit_button").SetActive(false);
			}
			else if (GameState.CURRENT_LEVEL_NUM == 7 && !PlayerFlowManager.IsFlowTutorialDone(4))
			{
				this.gogglesItemPrice.SetActive(true);
				this.gogglesItemFree.SetActive(false);
				this.magnetItemPrice.SetActive(true);
				this.magnetItemFree.SetActive(false);
				this.antiRadarItemPrice.SetActive(false);
				this.antiRadarItemFree.SetActive(true);
				GameUtils.FindChild(base.gameObject, "exit_button").SetActive(false);
			}
			else
			{
				// Reads the counter before increasing it, so a stored value of 0, 10, 20 and so on
				// makes this visit free. For example, a counter of 10 makes this visit free and
				// becomes 11; the next visit, at 11, is paid.
				if (PersistManager.GetPowerupsForFreeCounter() % 10 == 0)
				{
					this.powerupsForFree = true;
				}
				PersistManager.IncreasePowerupsForFreeCounter();
				this.gogglesItemPrice.SetActive(!this.powerupsForFree);
				this.gogglesItemFree.SetActive(this.powerupsForFree);
				this.magnetItemPrice.SetActive(!this.powerupsForFree);
				this.magnetItemFree.SetActive(this.powerupsForFree);
				this.antiRadarItemPrice.SetActive(!this.powerupsForFree);
				this.antiRadarItemFree.SetActive(this.powerupsForFree);
				// Below level 7 the anti-radar booster is hidden. Goggles and magnet take the same
				// two-slot positions as in the tutorial.
				if (GameState.CURRENT_LEVEL_NUM < 7)
				{
					if (PortingHelper.SCHEME_HD)
					{
						this.gogglesPowerup.transform.localPosition = new Vector3(-120f, -70f, this.gogglesPowerup.transform.localPosition.z);
						this.magnetPowerup.transform.localPosition = new Vector3(120f, -70f, this.magnetPowerup.transform.localPosition.z);
					}
					else
					{
						this.gogglesPowerup.transform.localPosition = new Vector3(-80f, -40f, this.gogglesPowerup.transform.localPosition.z);
						this.magnetPowerup.transform.localPosition = new Vector3(80f, -40f, this.magnetPowerup.transform.localPosition.z);
					}
					this.antiRadarPowerup.SetActive(false);
				}
			}
		}
		else
		{
			// Outside normal mode the same counter is shared, but every fifth value (0, 5, 10, and
			// so on) makes the visit free.
			if (PersistManager.GetPowerupsForFreeCounter() % 5 == 0)
			{
				this.powerupsForFree = true;
			}
			PersistManager.IncreasePowerupsForFreeCounter();
			this.gogglesItemPrice.SetActive(!this.powerupsForFree);
			this.gogglesItemFree.SetActive(this.powerupsForFree);
			this.magnetItemPrice.SetActive(!this.powerupsForFree);
			this.magnetItemFree.SetActive(this.powerupsForFree);
			this.antiRadarItemPrice.SetActive(!this.powerupsForFree);
			this.antiRadarItemFree.SetActive(this.powerupsForFree);
		}
		// Runs again now that powerupsForFree is final. In a free round this hides the need-coins
		// markers and plays the power-up sound.
		this.UpdatePrices();
	}

	public void UpdateTrashCurrency()
	{
		// Concatenating with string.Empty turns the number into text. Commit makes tk2d rebuild
		// the mesh so the new text shows.
		this.trashCurrencyValue.text = string.Empty + GameParams.GLOBAL_TRASH_CURRENCY;
		this.trashCurrencyValue.Commit();
	}

	private void SetPrices()
	{
		this.gogglesItemPriceValue.text = string.Empty + GameParams.GOOGLES_UNIT_PRICE;
		this.gogglesItemPriceValue.Commit();
		this.magnetItemPriceValue.text = string.Empty + GameParams.MAGNET_UNIT_PRICE;
		this.magnetItemPriceValue.Commit();
		this.antiRadarItemPriceValue.text = string.Empty + GameParams.ANTIRADAR_UNIT_PRICE;
		this.antiRadarItemPriceValue.Commit();
	}

	private void UpdatePrices()
	{
		// UpdatePrices leaves the boosters of an active tutorial untouched, so their free labels
		// aren't recoloured or marked as unaffordable.
		if (!this.powerupsForFree)
		{
			bool gogglesMagnetTutorial = GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3);
			bool antiRadarTutorial = GameState.CURRENT_LEVEL_NUM == 7 && !PlayerFlowManager.IsFlowTutorialDone(4);
			if (!gogglesMagnetTutorial)
			{
				// A price turns red only when the player can't afford it and the booster isn't
				// already active. If it is unaffordable but already active, neither branch runs
				// and the colour stays as it was. Example: currency 40 and price 50 with goggles
				// inactive gives red text and the need-coins marker.
				if (GameParams.GLOBAL_TRASH_CURRENCY < GameParams.GOOGLES_UNIT_PRICE && !GameState.GOGGLES_ACTIVE)
				{
					this.gogglesItemPriceValue.color = Color.red;
					this.gogglesItemNeedCoins.SetActive(true);
					this.gogglesItemPriceValue.Commit();
				}
				if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.GOOGLES_UNIT_PRICE)
				{
					this.gogglesItemPriceValue.color = this.greenColor;
					this.gogglesItemNeedCoins.SetActive(false);
				}
				if (GameParams.GLOBAL_TRASH_CURRENCY < GameParams.MAGNET_UNIT_PRICE && !GameState.MAGNET_POWERUP_ACTIVE)
				{
					this.magnetItemPriceValue.color = Color.red;
					this.magnetItemNeedCoins.SetActive(true);
					this.magnetItemPriceValue.Commit();
				}
				if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.MAGNET_UNIT_PRICE)
				{
					this.magnetItemPriceValue.color = this.greenColor;
					this.magnetItemNeedCoins.SetActive(false);
				}
			}
			if (!antiRadarTutorial)
			{
				if (GameParams.GLOBAL_TRASH_CURRENCY < GameParams.ANTIRADAR_UNIT_PRICE && !GameState.ANTIRADAR_POWERUP_ACTIVE)
				{
					this.antiRadarItemPriceValue.color = Color.red;
					this.antiRadarItemNeedCoins.SetActive(true);
					this.antiRadarItemPriceValue.Commit();
				}
				if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.ANTIRADAR_UNIT_PRICE)
				{
					this.antiRadarItemPriceValue.color = this.greenColor;
					this.antiRadarItemNeedCoins.SetActive(false);
				}
			}
		}
		else
		{
			this.gogglesItemNeedCoins.SetActive(false);
			this.magnetItemNeedCoins.SetActive(false);
			this.antiRadarItemNeedCoins.SetActive(false);
			// This free branch plays the sound every time it runs, including the call at the end
			// of each Buy method.
			MusicManager.GetInstance().PlaySound("power_up_revive");
		}
	}

	/// <summary>
	/// Deducts by adding a negative amount, then refreshes the currency text. It doesn't check the
	/// balance; each caller compares the currency with the price first.
	/// </summary>
	private void BuyItem(int amount)
	{
		PersistManager.AddGlobalTrashCurrency(-amount);
		this.UpdateTrashCurrency();
	}

	public void BuyGogglesPowerup()
	{
		// An already active booster returns before anything else, so repeated taps can't charge
		// twice.
		if (GameState.GOGGLES_ACTIVE)
		{
			return;
		}
		bool granted = false;
		// The checks run in a fixed order: tutorial, then free round, then currency. A tutorial
		// grant is free, tells GameController the goggles were taken and reveals the hidden magnet
		// for the next tutorial step.
		if (GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3))
		{
			granted = true;
			this.gameController.TutorialGogglesTaken();
			this.magnetPowerup.SetActive(true);
		}
		else if (this.powerupsForFree)
		{
			granted = true;
		}
		else if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.GOOGLES_UNIT_PRICE)
		{
			this.BuyItem(GameParams.GOOGLES_UNIT_PRICE);
			granted = true;
			// Appends the level number to the analytics event name and also passes it as the event
			// value.
			GA.API.Design.NewEvent(AnalyticsParams.LEVEL_PAID_GOGGLE_POWERUP_USED + GameState.CURRENT_LEVEL_NUM, GameState.CURRENT_LEVEL_NUM);
		}
		else
		{
			// The player can't afford the booster, so nothing is granted and the Tapjoy offer wall
			// opens instead.
			this.tapjoyManager.ShowOffers();
		}
		if (granted)
		{
			// The static flag is what later calls and the early return check. The HUD icon, the
			// hidden free label and the punched tick show the grant on screen.
			GameState.GOGGLES_ACTIVE = true;
			this.gameController.ShowGogglesIcon(true);
			this.gogglesItemFree.SetActive(false);
			this.PunchTick(this.tickGoggles);
			MusicManager.GetInstance().PlaySound("power_up_revive");
		}
		this.UpdatePrices();
	}

	public void BuyMagnetPowerup()
	{
		if (GameState.MAGNET_POWERUP_ACTIVE)
		{
			return;
		}
		bool granted = false;
		if (GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3))
		{
			granted = true;
		}
		else if (this.powerupsForFree)
		{
			granted = true;
		}
		else if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.MAGNET_UNIT_PRICE)
		{
			GA.API.Design.NewEvent(AnalyticsParams.LEVEL_PAID_MAGNET_POWERUP_USED + GameState.CURRENT_LEVEL_NUM, GameState.CURRENT_LEVEL_NUM);
			this.BuyItem(GameParams.MAGNET_UNIT_PRICE);
			granted = true;
		}
		else
		{
			this.tapjoyManager.ShowOffers();
		}
		if (granted)
		{
			GameState.MAGNET_POWERUP_ACTIVE = true;
			this.gameController.ShowMagnetPowerupIcon(true);
			this.magnetItemFree.SetActive(false);
			this.PunchTick(this.tickMagnet);
			MusicManager.GetInstance().PlaySound("power_up_revive");
		}
		// In the level 1 tutorial the magnet is the last step. After the grant GameController is
		// told, and the whole panel is destroyed 1 s later so the tick animation can play.
		if (GameState.CURRENT_LEVEL_NUM == 1 && !PlayerFlowManager.IsFlowTutorialDone(3))
		{
			this.gameController.TutorialMagnetTaken();
			UnityEngine.Object.Destroy(base.gameObject, 1f);
		}
		this.UpdatePrices();
	}

	public void BuyAntiRadarPowerup()
	{
		if (GameState.ANTIRADAR_POWERUP_ACTIVE)
		{
			return;
		}
		bool granted = false;
		if (GameState.CURRENT_LEVEL_NUM == 7 && !PlayerFlowManager.IsFlowTutorialDone(4))
		{
			granted = true;
		}
		else if (this.powerupsForFree)
		{
			granted = true;
		}
		else if (GameParams.GLOBAL_TRASH_CURRENCY >= GameParams.ANTIRADAR_UNIT_PRICE)
		{
			GA.API.Design.NewEvent(AnalyticsParams.LEVEL_PAID_ANTIRADAR_POWERUP_USED + GameState.CURRENT_LEVEL_NUM, GameState.CURRENT_LEVEL_NUM);
			this.BuyItem(GameParams.ANTIRADAR_UNIT_PRICE);
			granted = true;
		}
		else
		{
			this.tapjoyManager.ShowOffers();
		}
		// Unlike the goggles and magnet grants, this block plays no sound; in a free round
		// UpdatePrices still plays one.
		if (granted)
		{
			GameState.ANTIRADAR_POWERUP_ACTIVE = true;
			this.gameController.ShowAntiRadarPowerupIcon(true);
			this.antiRadarItemFree.SetActive(false);
			this.PunchTick(this.tickAntiRadar);
		}
		if (GameState.CURRENT_LEVEL_NUM == 7 && !PlayerFlowManager.IsFlowTutorialDone(4))
		{
			this.gameController.TutorialAntiRadarTaken();
			// Ends the level 7 tutorial shop 1.5 s after the grant, once GameController has been
			// notified.
			UnityEngine.Object.Destroy(base.gameObject, 1.5f);
		}
		this.UpdatePrices();
	}

	public void Exit()
	{
		// Closes the panel at once without granting anything. GameController's counter is set to 1
		// first.
		this.gameController.SetCounterValueForFasterExit(1);
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void PunchTick(GameObject tick)
	{
		// Shows the tick, then pulses its scale by 1.5 on each axis over 0.7 s.
		tick.SetActive(true);
		iTween.PunchScale(tick, iTween.Hash(new object[]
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
}
