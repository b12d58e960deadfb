/*
 * Game mode showing an in-app purchase advert with Later and OK buttons beneath it, plus an
 * Upgrade button on top of it in the free build. Begin builds the controls, Update polls the
 * buttons and purchase grants each frame and rebuilds the layout after a screen size change, and
 * End removes the controls. allControls tracks every created control so they can all be removed.
 * The static helpers keep PlayerPrefs counters, and DisplayIAPAdvertLogic decides whether the
 * advert is due.
 */
using UnityEngine;

[System.Serializable]
public class GameMode_IAPAdvert : GameLogicMode
{
	public UnityScript.Lang.Array allControls;
	public UIControl_Button okButton;
	public UIControl_Button laterButton;
	public UIControl_Button upgradeButton;
	public float screenWidth;
	public float screenHeight;

	public GameMode_IAPAdvert() :
		base()
	{
	}

	/// <summary>
	/// A missing key reads as 0, so the first call stores and returns 1.
	/// </summary>
	public static int IAPAdvertLogicCounterIncrement()
	{
		int counter = PlayerPrefs.GetInt("IAPAdvertLogicCounter", 0) + 1;
		
		PlayerPrefs.SetInt("IAPAdvertLogicCounter", counter);
		
		return counter;
	}

	public static void UsedMoneyEarningFeature()
	{
		PlayerPrefs.SetInt("UsedMoneyEarningFeatureCount", PlayerPrefs.GetInt("UsedMoneyEarningFeatureCount", 0) + 1);
		
		Debug.Log ("UsedMoneyEarningFeatureCount=" + PlayerPrefs.GetInt("UsedMoneyEarningFeatureCount", 0));
	}
	
	
	public static bool DisplayIAPAdvertLogic()
	{
		// The free build evaluates the counter first, so it advances on every call, and every 7th
		// call qualifies once the level is at least 6. In the paid build the money check
		// short-circuits, so the counter advances only while money is below 250.
		if (Build.IsFreeVersion())
		{
			// Display IAP interstitial for free "Buy Full Game" version after every 7 levelups, starting at level 6
			// Too annoying, but unfortunately it seems to be the only way to get engagement in this version with all the adverts
			// and the in-activity IAP advert would be too subtle to gain conversions.
			if (IAPAdvertLogicCounterIncrement() % 7 == 0 && GirlAttributes.GetLevel() >= 6)
			{
				return true;
			}
		}
		else
		{
			// Only display IAP advert if the player has less than $250 and it's the 7th level
			if (PlayerAttributes.GetMoney() < 250 && IAPAdvertLogicCounterIncrement() % 7 == 0)
				return true;			
		}
		
		
		return false;
	}

	/// <summary>
	/// Removes each non-null control from UISystem and nulls its slot, then drops the list; when
	/// allControls is already null it only clears the field.
	/// </summary>
	public virtual void DestroyControls()
	{
		if (allControls != null)
		{
			for (int i = 0; i < allControls.length; i ++)
			{
				if (allControls[i] != null)
				{
					var item = allControls[i] as UIControl;
					UISystem.RemoveControl(item);
					allControls[i] = null;
				}
			}
		}
		
		allControls = null;
	}

	public virtual void RecreateControls()
	{
		DestroyControls();
		
		allControls = new UnityScript.Lang.Array();
		
		// Everything is first laid out from (0,0); on a 1000 px wide screen the advert is 900 px
		// wide, and the Later and OK buttons are 450 px each, side by side under it.
		float advertWidth = Screen.width * 0.9f;
		
		// Create advert
		string advertType = "IAP_Advert_First_Purchase";
		if (!(Build.IsFreeVersion()))
		{
			advertType = "IAP_Buy_More_Currency";
			Analytics.LogEvent("advert", "buyMoreCurrencyIAPAdvert", "buyMoreCurrencyIAPAdvert");
		}
		else
			Analytics.LogEvent("advert", "firstPurchaseIAPAdvert", "firstPurchaseIAPAdvert");
		var advert = (UIControl_TextureRegion)UIControlFactory.Instance().CreateControl(advertType);
		
		advert.SetWidthUniformly(advertWidth);
		advert.SetPos(new Vector2(0, 0));

		UISystem.AddControl(advert);
		allControls.Add(advert);
		
		// Create "Later" button
		laterButton = (UIControl_Button)UIControlFactory.Instance().CreateControl("IAP_Advert_Button_Later");

		laterButton.SetWidthUniformly(advert.Width() / 2);
		laterButton.SetPos(0, advert.Height());
		
		UISystem.AddControl(laterButton);
		allControls.Add(laterButton);
		
		// Create "Okay" button
		okButton = (UIControl_Button)UIControlFactory.Instance().CreateControl("IAP_Advert_Button_OK");

			okButton.SetWidthUniformly(advert.Width() / 2);
			okButton.SetPos(advert.Width() / 2, advert.Height());

		
		UISystem.AddControl(okButton);
		allControls.Add(okButton);
		
		
		// Create "Upgrade" button, but only in free version
		if (Build.IsFreeVersion())
		{
			upgradeButton = (UIControl_Button)UIControlFactory.Instance().CreateControl("IAP_Advert_Button_Upgrade");
			upgradeButton.SetWidthUniformly(advert.Width() * 0.38f);
			// Centred on the advert, nudged left by 1% of its width, at 58% of its height; e.g. a
			// 900 px advert and a 342 px button give x = 279 - 9 = 270.
			upgradeButton.SetPos(((advert.Width() - upgradeButton.Width()) / 2) - (advert.Width() * 0.01f), advert.Height() * 0.58f);
			
			UISystem.AddControl(upgradeButton);
			allControls.Add(upgradeButton);
		}
		
		
		// Centres the advert plus one button row on screen; e.g. a 1000x800 screen with a 400 px
		// advert and 100 px buttons gives offset (50, 150).
		float totalHeight = (advert.Height() + okButton.Height());
		float leftOffset = (Screen.width - advertWidth) / 2;
		float topOffset = (Screen.height - totalHeight) / 2;
		var offsetPos = new Vector2(leftOffset, topOffset);
		
		for (int i = 0; i < allControls.length; i ++)
		{
			var e = allControls[i] as UIControl;
			e.Move(offsetPos);
		}	
		
		// Stored so Update can spot a screen size change and rebuild.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}


	public override void Begin(int previousMode)
	{
		RecreateControls();
		MotorTasks.Celebrate = true;
	}


	public override void Update()
	{
		// Buttons act only while no purchase is pending; the chain allows at most one action per
		// frame, and the size check runs last.
		if (InAppPurchaseManager.Get().CountPendingTransactions() == 0 && laterButton.ClickedOnce())
		{
			SetLogicMode(GameModes.GirlStatement);
		}
		else if (InAppPurchaseManager.Get().CountPendingTransactions() == 0 && okButton.ClickedOnce())
		{
			Loader.DoLoad(Loader.SCENE_STORE);
		}
		else if (InAppPurchaseManager.Get().CountPendingTransactions() == 0 && upgradeButton != null && upgradeButton.ClickedOnce())
		{
			StartUpgradeIAP();
		}
		else if (GameInAppPurchases.CheckGrantIAPs())
		{
			// Play a 'win' sound
			SoundFX.PlayAudioClip("audio__fx_earned_money");
			// Reached when CheckGrantIAPs reports a grant; the default paid outfit is added and
			// applied to the character and MotorTasks, then the game returns to GirlStatement.
			MotorTasks.Celebrate = true;
			
			// Select the default paid outfit if it exists
			int default_paid_outfit_index = GirlAttributes.AddDefaultPaidOutfit();
			GameController.GetCharacter().SetOutfitIndex(default_paid_outfit_index);
			MotorTasks.OutfitIndex = default_paid_outfit_index;
			GameController.GetCharacter().UpdateSkins();
			GameController.GetCharacter().UglyTintHack();
			
			SetLogicMode(GameModes.GirlStatement);
		}
		else if (Screen.width != screenWidth || Screen.height != screenHeight)
		{
			RecreateControls();
		}
	}


	public override void End(int nextMode)
	{
		DestroyControls();
	}

	public virtual void StartUpgradeIAP()
	{
		// Ignored while a purchase is pending; otherwise requests the item FindIapContaining
		// returns for the unlock key, and does nothing if it returns null.
		if(InAppPurchaseManager.Get().CountPendingTransactions() > 0)
			return;
		
			var _item = GameInAppPurchases.FindIapContaining("unlockfullgame");
		if (_item != null)
		{
			InAppPurchaseManager _manager = InAppPurchaseManager.Get();
			_manager.RequestPurchase(_item.itemId);
		}
	}


	public override void OnGUI()
	{
		// While a purchase is pending, stretches a half-transparent black 1x1 texture over the
		// screen and shows a centred wait label; the texture is destroyed in the same call.
		if(InAppPurchaseManager.Get().CountPendingTransactions() > 0)
		{
			var darkTexture = new Texture2D(1, 1);
			darkTexture.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
			darkTexture.Apply();
			
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), darkTexture);
			Object.Destroy(darkTexture);
			
			var style = new GUIStyle(GUI.skin.GetStyle("Label"));
			style.alignment = UnityEngine.TextAnchor.UpperCenter;
			
			GUI.Label(new Rect(0, Screen.height / 2 - 25, Screen.width, 50),
	        	"Please wait...",
	        	style);
		}
	}
}
