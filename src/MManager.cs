using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using WELSAVEL.Birdge;
using WELSAVEL.Constant;

[System.Serializable]
public class MManager : MonoBehaviour
{
	public GameObject rateDialog;
	public GameObject rateSupportDialog;
	public GameObject starRateButton;
	public GameObject exitButton;
	public GameObject moreGamesiOSButton;
	public GameObject moreGamesAndroidButton;
		
	public UILabel label_congrats_text;
		
	public UIButton watchButton;
	public UIButton rateMeButton;
	public UIButton rateMeSupportButton;
	public UILabel totalCoinsLabelMenu;
	public UILabel totalCoinsLabel;
	public GameObject buyCar2Button;
	public GameObject buyCar3Button;
	public GameObject buyCar4Button;
	public GameObject buyCar5Button;
	public GameObject buyLevel2Button;
	public GameObject buyLevel2Button_ios;
	public GameObject buyRemoveAdsButton;
	public GameObject moreAppsButton;
	public GameObject menuElements;
	public UILabel controlModeLabel;
	public GameObject noVidDialog;

	public GameObject congratsRewardDialog;
	public GameObject congratsPurchaseDialog15;
	public GameObject congratsPurchaseDialog25;
		
	public UIPanel confirmExitDialog;
	public UIPanel optionsDialog;
	public UIPanel levelsDialog;
	public UIPanel carsDialog;
	public UIPanel rateOnlyDialog;
	public UIPanel freeCoinsDialog;
	public UIPanel freeCoinsDialogIOS;

	public UISlider soundSlider;
	public UISlider musicSlider;
	public GameObject googleSignInButton;
	public GameObject googleSignOutButton;
	private GameObject activeDialog;
		
	private bool openedBuyCoinsFromNoCoins = false;
	private bool openedBuyCoinsFromNoCoinsToLevel = false;
		
	private SoundManager soundManager;
	

	private int currentMenu = 0;

	public virtual void updateTotalCoinsLabel()
	{
		totalCoinsLabelMenu.text = "YOU   HAVE:    " + Globals.totalCoins;
		totalCoinsLabel.text = "YOU   HAVE:    " + Globals.totalCoins;
	}
		
	public virtual void Start ()
	{
		Debug.Log("+++ MMStart");
		buyCar5Button.GetComponentInChildren<UILabel>().text = "$0.99";
		buyLevel2Button.GetComponentInChildren<UILabel>().text = "$0.99";
		
		moreGamesiOSButton.SetActive(false);
		
		MyVideoAdManager.isAdAvailable();
		
		Globals.totalCoins = SecureSaveGameManager.getTotalCoins();
		soundManager = (SoundManager) GameObject.Find("SoundManager").GetComponent(typeof(SoundManager));
		
		if(SecureSaveGameManager.getRatedApp())
		{
			starRateButton.SetActive(false);
			rateMeButton.isEnabled = false;
			rateMeSupportButton.isEnabled = false;
		}
		
    	updateTotalCoinsLabel();
		
		if(Globals.hasRemoveAds)
		{
			buyRemoveAdsButton.SetActive(false);
		}

		if(Globals.hasLevel2)
		{
			buyLevel2Button.SetActive(false);
			buyLevel2Button_ios.SetActive(false);
		}
		
		if(Globals.hasCar2)
		{
			buyCar2Button.SetActive(false);
		}
		if(Globals.hasCar3)
		{
			buyCar3Button.SetActive(false);
		}
		if(Globals.hasCar4)
		{
			buyCar4Button.SetActive(false);
		}
		if(Globals.hasCar5)
		{
			buyCar5Button.SetActive(false);
		}

		if(Globals.openedMainMenu)
			MyPopupAdsManager.showInterstitial();
		Globals.openedMainMenu = true;
		
		MyAdmobManager.showTopBanner(true);
		
		if (MyChartboostManager.hasCachedMoreApps())
		{
		}
		else
			MyChartboostManager.cacheMoreApps();

		updateGpgsUI(PlayGameServices.isSignedIn ());
					
		soundSlider.value = SoundManager.soundVolume;
		musicSlider.value = SoundManager.musicVolume;
		
	}

	void OnEnable()
	{	
		Debug.Log ("+++ OnEnable");
		AdVedioCallBack.Instance.DoDelay("10");
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
	}
	
	void OnDisable()
	{
		Debug.Log ("+++ OnDisable");
	
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
	}

	public virtual void purchaseSucceededEvent (GooglePurchase purchase)
	{
		if (purchase.productId == Globals.LEVEL2)
		{
			Globals.hasLevel2 = true;
			SecureSaveGameManager.saveHasLevel2(true, true);
			buyLevel2Button.SetActive(false);		
		}
		else if (purchase.productId == Globals.CAR_PREM)
		{
			Globals.hasCar5 = true;
			SecureSaveGameManager.saveHasCar5(true, true);
			buyCar5Button.SetActive(false);		
		}
		else if (purchase.productId == Globals.CASH_1X)
		{
			Globals.totalCoins += 7500;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
			GoogleIAB.consumeProduct (Globals.CASH_1X);
		}
		else if (purchase.productId == Globals.CASH_15X)
		{
			Globals.totalCoins += 15000;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
			GoogleIAB.consumeProduct (Globals.CASH_15X);
		}
		else if (purchase.productId == Globals.CASH_25X)
		{
			Globals.totalCoins += 25000;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
			GoogleIAB.consumeProduct (Globals.CASH_25X);
			
		}
		
	}
	public virtual void congratsPurchaseOkPressed15()
	{
		congratsPurchaseDialog15.SetActive(false);
		currentMenu = 4;
	}
	public virtual void congratsPurchaseOkPressed25()
	{
		congratsPurchaseDialog25.SetActive(false);
		currentMenu = 4;
	}
	public virtual void congratsRewardOkPressed()
	{
		congratsRewardDialog.SetActive(false);
		currentMenu = 5;
	}
	public virtual void noVidOkPressed()
	{
		noVidDialog.SetActive(false);
		watchButton.isEnabled = true;
	}
	public virtual void playPressed()
	{
		AdVedioCallBack.type = AdVedioCallBack.Video.Car;
		Adunion4Unity.Instance.ShowCarVideoIcon();
		StartCoroutine(fadeInPanel(carsDialog, 4));
	}
	public virtual void rateOnlyPressed()
	{
		Debug.Log ("+++ RateOnly");
	}
	public virtual void rateOnlyClosePressed()
	{
		StartCoroutine(fadeOutPanel(rateOnlyDialog, 0));
	}
	public virtual void freeCoinsPressed()
	{
		#if UNITY_ANDROID
		StartCoroutine(fadeInPanel(freeCoinsDialog, 5));
		#else 
		StartCoroutine(fadeInPanel(freeCoinsDialogIOS, 5));
		#endif
	}
	public virtual void levelClosePressed()
	{
		Debug.Log ("+++ levelClose");
		Adunion4Unity.Instance.HiddenVideoIcon();
		StartCoroutine(fadeOutPanel(levelsDialog, 0));
	}
	public virtual void carClosePressed()
	{
		StartCoroutine(fadeOutPanel(carsDialog, 0));
	}
	public virtual void freeCoinsClosePressed()
	{
		StartCoroutine(fadeOutPanel(freeCoinsDialog, 0));
	}

	
	public virtual void level0Pressed()
	{
		Debug.Log ("+++ level-0");
		Adunion4Unity.Instance.HiddenVideoIcon();
		
		GameStateManager.selectedLevel = Level.JAPAN;
		GameStateManager.menuToLoad = "game";
		Application.LoadLevel("menu_loader");
	}
	public virtual void level1Pressed()
	{
		Debug.Log ("+++ level-1");
		Adunion4Unity.Instance.HiddenVideoIcon();
		
		GameStateManager.selectedLevel = Level.SUBURB;
		GameStateManager.menuToLoad = "game";
		Application.LoadLevel("menu_loader");
	}
	public virtual void level2Pressed()
	{
		if(Globals.hasLevel2)
		{
			GameStateManager.selectedLevel = Level.DESERT;
			GameStateManager.menuToLoad = "game";
			Application.LoadLevel("menu_loader");
		} else
		{
			buyLevel2Pressed();
		}
		
	}
	
	public virtual void car1Pressed()
	{
		GameStateManager.scoreMultiplier = 10;
		GameStateManager.carSpeed = 95;
		Globals.selectedCar = 0;
		StartCoroutine(fadeInPanel(levelsDialog, 3));
		StartCoroutine(fadeOutPanel(carsDialog, 3));

		
		if(Globals.hasLevel2)
		{
			
		}
		else
		{
			AdVedioCallBack.type = AdVedioCallBack.Video.Level;
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
		}

	}
	public virtual void car2Pressed()
	{
		
		if(Globals.hasCar2)
		{
			GameStateManager.scoreMultiplier = 15;
			GameStateManager.carSpeed = 115;
			Globals.selectedCar = 1;
			StartCoroutine(fadeInPanel(levelsDialog, 3));
			StartCoroutine(fadeOutPanel(carsDialog, 3));
		
		if(Globals.hasLevel2)
		{
				
		}
		else
		{			
			AdVedioCallBack.type = AdVedioCallBack.Video.Level;
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
		}
		}
		else
		{
			buyCar2Pressed();
		}
	}
	public virtual void car3Pressed()
	{
		
		if(Globals.hasCar3)
		{
			GameStateManager.scoreMultiplier = 20;
			GameStateManager.carSpeed = 135;
			Globals.selectedCar = 2;
			StartCoroutine(fadeInPanel(levelsDialog, 3));
			StartCoroutine(fadeOutPanel(carsDialog, 3));
		
		if(Globals.hasLevel2)
		{
				
		}
		else
		{
			AdVedioCallBack.type = AdVedioCallBack.Video.Level;
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
		}
		}
		else
		{
			buyCar3Pressed();
		}
	}
	public virtual void car4Pressed()
	{
		
		if(Globals.hasCar4)
		{
			GameStateManager.scoreMultiplier = 25;
			GameStateManager.carSpeed = 145;
			Globals.selectedCar = 3;
			StartCoroutine(fadeInPanel(levelsDialog, 3));
			StartCoroutine(fadeOutPanel(carsDialog, 3));



		if(Globals.hasLevel2)
		{
				
		}
		else
		{
			AdVedioCallBack.type = AdVedioCallBack.Video.Level;
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
		}
		}
		else
		{
			buyCar4Pressed();
		}
	}
	public virtual void car5Pressed()
	{
		
		if(Globals.hasCar5)
		{
			GameStateManager.scoreMultiplier = 30;
			GameStateManager.carSpeed = 165;
			Globals.selectedCar = 4;
			StartCoroutine(fadeInPanel(levelsDialog, 3));
			StartCoroutine(fadeOutPanel(carsDialog, 3));
		
		if(Globals.hasLevel2)
		{
				
		}
		else
		{
			AdVedioCallBack.type = AdVedioCallBack.Video.Level;
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
			
		}
		}
		else
		{
			buyCar5Pressed();
		}
	}
	
	public virtual void buyCar2Pressed()
	{
		int COST = 7500;
		
		if(Globals.totalCoins >= COST)
		{
			Globals.hasCar2 = true;
			SecureSaveGameManager.saveHasCar2(true, true);
			buyCar2Button.SetActive(false);
			
			Globals.totalCoins -= COST;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
		}
		else
		{
			GoogleIAB.purchaseProduct(Globals.CASH_1X);
		}
	}
	public virtual void buyCar3Pressed()
	{
		int COST = 15000;
		
		if(Globals.totalCoins >= COST)
		{
			Globals.hasCar3 = true;
			SecureSaveGameManager.saveHasCar3(true, true);
			buyCar3Button.SetActive(false);
			
			Globals.totalCoins -= COST;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
		}
		else
		{
			int coinsNeeded = COST - Globals.totalCoins;
			if(coinsNeeded > 7500)
				GoogleIAB.purchaseProduct(Globals.CASH_15X);
			else
				GoogleIAB.purchaseProduct(Globals.CASH_1X);
		}
	}
	public virtual void buyCar4Pressed()
	{
		int COST = 25000;
		
		if(Globals.totalCoins >= COST)
		{
			Globals.hasCar4 = true;
			SecureSaveGameManager.saveHasCar4(true, true);
			buyCar4Button.SetActive(false);
			
			Globals.totalCoins -= COST;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
		}
		else
		{
			int coinsNeeded = COST - Globals.totalCoins;
			if(coinsNeeded > 15000)
				GoogleIAB.purchaseProduct(Globals.CASH_25X);
			else 
				GoogleIAB.purchaseProduct(Globals.CASH_15X);
		}
	}
	public virtual void buyCar5Pressed()
	{
		
		AdPayCallback.Instance.SetCallback(PayCallback_car5);
		Adunion4Unity.Instance.Pay(0);
		
	}
	public virtual void buyLevel2Pressed()
	{
		AdPayCallback.Instance.SetCallback(PayCallback_street);
		Adunion4Unity.Instance.Pay(1);
	}
	
	public virtual void exitPressed()
	{
		Debug.Log("+++ ExitPressed");
		JCAndroidBridge.getInstance.exitGame();
	}
	public virtual void moreGamesIOSPressed()
	{
		MyPopupAdsManager.showInterstitial();
	}
	public virtual void exitNoPressed()
	{
		StartCoroutine(fadeOutPanel(confirmExitDialog, 0));
	}
	public virtual void exitYesPressed()
	{
		Application.Quit();
	}
	
	public virtual void soundSliderChanged()
	{
		soundManager.setSoundVolume(soundSlider.value);
	}
	public virtual void musicSliderChanged()
	{
		soundManager.setMusicVolume(musicSlider.value);
	}

	public virtual void Update()
	{
		// 达到某种状态弹出视频窗口解锁（level)
		if (Adunion4Unity.Instance.VideoCondition(false))
		{
			Adunion4Unity.Instance.ShowVideoAd("14");
			AdVedioCallBack.Instance.SetCallback(VideoCallback_level);
		}

		// 达到某种状态弹出视频窗口解锁（Car)
		if (Adunion4Unity.Instance.VideoCondition(true))
		{
			Adunion4Unity.Instance.ShowVideoAd("14");
			AdVedioCallBack.Instance.SetCallback(VideoCallback_Car);
			
		}

		if ( Input.GetKeyDown(KeyCode.Escape) )
		{
			if(currentMenu == 0)
				exitPressed();
			else if(currentMenu == 1)
				exitNoPressed ();
			else if (currentMenu == 2)
				optionsBackPressed();
			else if (currentMenu == 3)
				levelClosePressed();
			else if (currentMenu == 4)
				carClosePressed();
			else if (currentMenu == 5)
				freeCoinsClosePressed();
			else if (currentMenu == 6){
				congratsPurchaseOkPressed15 ();
				congratsPurchaseOkPressed25 ();
			}
			else if (currentMenu == 7)
				congratsRewardOkPressed();
			else if (currentMenu == 8)
				rateOnlyClosePressed();		
		}
	}
		
	public virtual void optionsPressed()
	{
		StartCoroutine(fadeInPanel(optionsDialog, 2));
	}
	public virtual void optionsBackPressed()
	{
		StartCoroutine(fadeOutPanel(optionsDialog, 0));
		
		SaveGameManager.saveSoundVolume(SoundManager.soundVolume);
		SaveGameManager.saveMusicVolume(SoundManager.musicVolume);
		
		if(GameStateManager.controllerMode == ControllerMode.ANALOG)
				SaveGameManager.saveSteeringMode("TILT");
		else if(GameStateManager.controllerMode == ControllerMode.DIGITAL)
				SaveGameManager.saveSteeringMode("TOUCH");
		else if(GameStateManager.controllerMode == ControllerMode.WHEEL)
				SaveGameManager.saveSteeringMode("WHEEL");
		
		if(GameStateManager.accelerationMode == AccelerationMode.MANUAL)
				SaveGameManager.saveAccelerationMode("MANUAL");
		else
				SaveGameManager.saveAccelerationMode("AUTO");
	}
	
	public virtual void googleSignInPressed()
	{
	}
	
	public virtual void googleSignOutPressed()
	{
	}
		
	public virtual void scoresPressed()
	{
		Debug.Log ("+++ ScorePress");
	}
		
	public virtual void trophiesPressed()
	{
		Debug.Log ("+++ TrophiesPress");
	}
	public virtual void moreAppsCached()
	{
	}
	public virtual void moreAppsPressed()
	{
		Debug.Log ("+++ MoreGame");

	}
	
	public virtual void ninjaPressed()
	{
		GeneralUtils.OpenSniperPage();
	}
	
	public virtual IEnumerator rateMePressed()
	{
		rateMeButton.isEnabled = false;
		rateMeSupportButton.isEnabled = false;
		
		Globals.totalCoins += 2500;
		SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
		updateTotalCoinsLabel();
		
		SecureSaveGameManager.saveRatedApp(true);
		
		GeneralUtils.goToAppPage();
		yield return new WaitForSeconds(0.8f);
	    displayRewardDialog(2500);
 
	}

	public virtual void rateMeSupportPressed()
	{
		Debug.Log ("+++ RateMeSupport");
		rateMeButton.isEnabled = false;
		rateMeSupportButton.isEnabled = false;
		starRateButton.SetActive(false);
		
		SecureSaveGameManager.saveRatedApp(true);
		
		GeneralUtils.goToAppPage();
		rateOnlyDialog.gameObject.SetActive(false);
		currentMenu = 0;
		
	}
		
	public virtual void displayRewardDialog (int reward)
	{
		label_congrats_text.text =  "CONGRATS!    YOU  HAVE  WON  " + reward;
		
		congratsRewardDialog.SetActive(true);
		currentMenu = 7;
	}
	
	public virtual void watchVideoPressed()
	{
		Debug.Log("+++ watchVideo");
		Adunion4Unity.Instance.ShowVideoAd("14");
		AdVedioCallBack.Instance.SetCallback(VideoCallback_500);
		
	}
			
	public virtual void updateGpgsUI (bool isSignedIn)
	{
		googleSignInButton.SetActive(!isSignedIn);
		googleSignOutButton.SetActive(isSignedIn);
	}
	
	public virtual void controlMethodPressed()
	{
		if(GameStateManager.controllerMode == ControllerMode.ANALOG)
		{
			GameStateManager.controllerMode = ControllerMode.DIGITAL;
			controlModeLabel.text = "TOUCH";
		}
		else if(GameStateManager.controllerMode == ControllerMode.DIGITAL)
		{
			GameStateManager.controllerMode = ControllerMode.WHEEL;
			controlModeLabel.text = "WHEEL";
		}
		else if(GameStateManager.controllerMode == ControllerMode.WHEEL)
		{
			GameStateManager.controllerMode = ControllerMode.ANALOG;
			controlModeLabel.text = "TILT";
		}
		
		
	}
	
	public virtual void removeAdsPressed()
	{
		
		GoogleIAB.purchaseProduct(Globals.REMOVE_ADS);
				
	}
	
	public virtual IEnumerator fadeInPanel(UIPanel panel, int curMenu)
	{
		Debug.Log("+++ Fide In");	
		currentMenu = -1;
		panel.gameObject.SetActive(true);
		while (panel.alpha < 1)
		{
			panel.alpha += 2 * Time.deltaTime;
			yield return null;
		}
		currentMenu = curMenu;
				
	}
	
	public virtual IEnumerator fadeOutPanel(UIPanel panel, int curMenu)
	{
		Debug.Log ("+++ FideOut");
		Adunion4Unity.Instance.HiddenVideoIcon();
		currentMenu = -1;
		while (panel.alpha > 0)
		{
			panel.alpha -= 2 * Time.deltaTime;
			yield return null;
		}
		panel.gameObject.SetActive(false);
		currentMenu = curMenu;
	}

	public virtual void adEnded(bool isWatchedFull)
	{
		watchButton.isEnabled = true;
		if(isWatchedFull)
		{
			displayRewardDialog(500);
			Globals.totalCoins += 500;
			SecureSaveGameManager.saveTotalCoins(Globals.totalCoins, true);
			updateTotalCoinsLabel();
		}
	}
	
	public void VideoCallback_500()
	{
		adEnded(true);
	}

	public  void PayCallback_car5(int id)
	{
		//购买成功改变车的状态（刷新界面）
		Globals.hasCar5 = true;
		SecureSaveGameManager.saveHasCar5(true, true);
		
		buyCar5Button.SetActive(false);
		MyRewardDialog("Congratulation! Unlock the red car !");
	}

	public  void PayCallback_street(int id)
	{
		Globals.hasLevel2 = true;
		SecureSaveGameManager.saveHasLevel2(true, true);
		
		buyLevel2Button.SetActive(false);
		MyRewardDialog("Congratulation! Unlock the new level !");
	}

	public void VideoCallback_car2()
	{
		Debug.Log("+++ 此功能剔去！！！");
		BackButton.Car2PlayerPrefs();
		BackButton.SetAds(buyCar2Button);
		// 当视频次数大于0的时候摒弃奖励.
		if(PlayerPrefs.GetInt("ads", 3) > 0)
			return;  
		MyRewardDialog("Congratulation! Unlock the bule car !");
	}
	
	
	public void MyRewardDialog(string str)
	{
		label_congrats_text.text = str;
		congratsRewardDialog.SetActive(true);
	}

	public void VideoCallback_level()
	{
		int timesLeft = PlayerPrefs.GetInt("unlock", 3) - 1;
		Debug.Log("+++ times:" + timesLeft.ToString());
		if (timesLeft > 0)
		{
			PlayerPrefs.SetInt("unlock", timesLeft);
			Adunion4Unity.Instance.ShowVideoIcon("unlock_icon");
		}
		else
		{
			Adunion4Unity.Instance.HiddenVideoIcon();
			Globals.hasLevel2 = true;
			SecureSaveGameManager.saveHasLevel2(true, true);
			
			buyLevel2Button.SetActive(false);
		}
	}
	
	public void VideoCallback_Car()
	{
		Adunion4Unity.Instance.CarVideoBack(buyCar2Button, buyCar3Button, buyCar4Button);
	}
}
