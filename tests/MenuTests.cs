/*
 * Drives the main menu scene through simulated presses and checks the globals, save data, labels
 * and logged calls each press leaves behind. Every test starts from Play.Menu, which clears saved
 * prefs and ownership flags, starts the SDK bridge, saves a coin count, loads the menu and steps
 * one frame. Press sends the named message and then runs a second of frames, so any effect within
 * that second is visible at the next assertion. Ads, billing and URL calls are seen only as text
 * in the console log, which Play.NewLog clears and Play.Logged searches.
 */
using System;
using com.sdkcallsep;
using Prime31;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Touches one fixed screen point and waits a second, so the car and level unlock taps below
    /// both land on this point.
    /// </summary>
    static void Tap()
    {
        Engine.Touch(new Vector2(88, 17));
        Engine.Wait(1);
    }

    [Fact]
    public void OpeningShowsTheSaveAndAnInterstitialAndOpeningAgainAPopupUnlessAdFree()
    {
        var menu = Play.Menu(1200);
        // The label pads its text with runs of spaces, so the expected strings must match that
        // spacing exactly.
        Assert.Equal("YOU   HAVE:    1200", menu.totalCoinsLabel.text);
        Assert.Equal("$0.99", menu.buyCar5Button.GetComponentInChildren<UILabel>().text);
        Assert.Equal("$0.99", menu.buyLevel2Button.GetComponentInChildren<UILabel>().text);
        Assert.True(menu.starRateButton.activeSelf);
        Assert.Equal(SoundManager.musicVolume, menu.musicSlider.value);
        Assert.True(menu.googleSignInButton.activeSelf);
        Assert.False(menu.googleSignOutButton.activeSelf);
        Assert.True(Play.Logged("MyAdmobManager showTopBanner True"));
        // The full-screen ad is not logged after the first frame but is by 0.3 seconds, so it is
        // shown on a delay.
        Assert.False(Play.Logged("ShowFullScreenAd"));
        Engine.Wait(0.3f);
        Assert.True(Play.Logged("ShowFullScreenAd"));
        Assert.False(Play.Logged("MyPopupAdsManager showInterstitial"));

        // No Play.Start here, so the rating, the owned car and the AdFree pref all carry into the
        // reload.
        SecureSaveGameManager.saveRatedApp(true);
        Globals.hasCar3 = true;
        PlayerPrefs.SetInt("AdFree", 1);
        // Clears the log so that the checks below only see calls from the second opening.
        Play.NewLog();
        menu = Scene.LoadMenu();
        Engine.Wait(1);
        Assert.False(menu.starRateButton.activeSelf);
        Assert.False(menu.rateMeButton.isEnabled);
        Assert.False(menu.buyCar3Button.activeSelf);
        Assert.True(Play.Logged("MyPopupAdsManager showInterstitial"));
        Assert.False(Play.Logged("ShowFullScreenAd"));
    }

    [Fact]
    public void PlayOpensTheCarsWithTheCarUnlockIcon()
    {
        var menu = Play.Menu();
        menu.Press("playPressed");
        Assert.True(menu.carsDialog.gameObject.activeSelf);
        Assert.True(menu.carsDialog.alpha >= 1);
        Assert.Equal("25_icon", UnityCallOnline.icon);
    }

    [Fact]
    public void AnOwnedCarSetsItsSpeedAndOpensTheLevelsAndOneNotOwnedGoesToBuy()
    {
        var menu = Play.Menu();
        menu.Press("car1Pressed");
        // Car1 gives speed 95, multiplier 10 and index 0; car5 gives index 4, so the index is the
        // car number minus one.
        Assert.Equal((95, 10, 0), (GameStateManager.carSpeed, GameStateManager.scoreMultiplier, Globals.selectedCar));
        Assert.True(menu.levelsDialog.gameObject.activeSelf);
        Assert.False(menu.carsDialog.gameObject.activeSelf);
        Assert.Equal("unlock3_icon", UnityCallOnline.icon);

        menu.Press("car2Pressed");
        // With no coins saved, an unowned car goes straight to a coin-pack purchase, which the
        // harness reports as not paid.
        Assert.True(Play.Logged("GoogleIAB purchaseProduct " + Globals.CASH_1X + ": not paid"));

        // Owning level 2 as well clears the unlock icon, which car1 left at unlock3_icon.
        Globals.hasCar5 = Globals.hasLevel2 = true;
        menu.Press("car5Pressed");
        Assert.Equal((165, 30, 4), (GameStateManager.carSpeed, GameStateManager.scoreMultiplier, Globals.selectedCar));
        Assert.Null(UnityCallOnline.icon);
    }

    [Fact]
    public void EnoughCoinsBuyACar()
    {
        var menu = Play.Menu(20000);
        menu.Press("buyCar3Pressed");
        Assert.True(Globals.hasCar3);
        Assert.True(SecureSaveGameManager.getHasCar3());
        // 20000 coins minus 5000 left shows that car3 costs 15000.
        Assert.Equal(5000, SecureSaveGameManager.getTotalCoins());
        Assert.Equal("YOU   HAVE:    5000", menu.totalCoinsLabel.text);
        Assert.False(menu.buyCar3Button.activeSelf);
    }

    /// <summary>
    /// The cut points sit where the shortfall reaches a pack's coin amount. With car3 at 15000,
    /// 7500 coins leave a shortfall of 7500, exactly what CASH_1X pays (see the billing test),
    /// while 7499 leaves 7501 and needs CASH_15X.
    /// </summary>
    [Theory]
    [InlineData("buyCar3Pressed", 7499, Globals.CASH_15X)]
    [InlineData("buyCar3Pressed", 7500, Globals.CASH_1X)]
    [InlineData("buyCar4Pressed", 9999, Globals.CASH_25X)]
    [InlineData("buyCar4Pressed", 10000, Globals.CASH_15X)]
    public void TooFewCoinsAskBillingForThePackTheShortfallPicks(string button, int coins, string pack)
    {
        var menu = Play.Menu(coins);
        menu.Press(button);
        Assert.True(Play.Logged("GoogleIAB purchaseProduct " + pack + ": not paid"));
        // An unpaid purchase spends no coins and grants no car.
        Assert.Equal(coins, Globals.totalCoins);
        Assert.False(Globals.hasCar2 || Globals.hasCar3 || Globals.hasCar4);
    }

    [Fact]
    public void PayingUnlocksCar5ThenLevel2()
    {
        var menu = Play.Menu();
        menu.Press("buyCar5Pressed");
        Assert.True(SecureSaveGameManager.getHasCar5());
        Assert.False(menu.buyCar5Button.activeSelf);
        Assert.True(menu.congratsRewardDialog.activeSelf);
        Assert.Equal("Congratulation! Unlock the red car !", menu.label_congrats_text.text);

        menu.Press("buyLevel2Pressed");
        Assert.True(SecureSaveGameManager.getHasLevel2());
        Assert.False(menu.buyLevel2Button.activeSelf);
        Assert.Equal("Congratulation! Unlock the new level !", menu.label_congrats_text.text);
    }

    [Fact]
    public void ALevelLoadsTheGameAndLevel2LockedGoesToBuy()
    {
        var menu = Play.Menu();
        menu.Press("level1Pressed");
        Assert.Equal(Level.SUBURB, GameStateManager.selectedLevel);
        Assert.Equal("game", GameStateManager.menuToLoad);
        Assert.True(Play.Logged("Application.LoadLevel menu_loader"));

        // With level 2 locked, the first press buys it but leaves the selected level as it was,
        // and only a second press selects DESERT.
        menu.Press("level2Pressed");
        Assert.True(Globals.hasLevel2);
        Assert.Equal(Level.SUBURB, GameStateManager.selectedLevel);
        menu.Press("level2Pressed");
        Assert.Equal(Level.DESERT, GameStateManager.selectedLevel);
    }

    [Fact]
    public void OptionsSetVolumesCycleTheControlsAndBackSavesThem()
    {
        var menu = Play.Menu();
        // Fixing the start mode makes the cycle known: ANALOG, then DIGITAL, WHEEL and back to
        // ANALOG.
        GameStateManager.controllerMode = ControllerMode.ANALOG;
        menu.Press("optionsPressed");
        Assert.True(menu.optionsDialog.gameObject.activeSelf);
        menu.soundSlider.value = 0.3f;
        // Setting a slider's value does not reach SoundManager until its changed message is sent.
        menu.Press("soundSliderChanged");
        menu.musicSlider.value = 0.7f;
        menu.Press("musicSliderChanged");
        Assert.Equal((0.3f, 0.7f), (SoundManager.soundVolume, SoundManager.musicVolume));
        foreach (var (mode, label) in new[] { (ControllerMode.DIGITAL, "TOUCH"), (ControllerMode.WHEEL, "WHEEL"), (ControllerMode.ANALOG, "TILT") })
        {
            menu.Press("controlMethodPressed");
            Assert.Equal((mode, label), (GameStateManager.controllerMode, menu.controlModeLabel.text));
        }
        // A fourth press lands on DIGITAL, which is saved as TOUCH steering with MANUAL
        // acceleration.
        menu.Press("controlMethodPressed");
        menu.Press("optionsBackPressed");
        Assert.False(menu.optionsDialog.gameObject.activeSelf);
        Assert.Equal((0.3f, 0.7f), (PlayerPrefs.GetFloat("soundVolume"), PlayerPrefs.GetFloat("musicVolume")));
        Assert.Equal(("TOUCH", "MANUAL"), (PlayerPrefs.GetString("steeringMode"), PlayerPrefs.GetString("accelerationMode")));
    }

    [Fact]
    public void AWatchedVideoPays500()
    {
        // 100 saved plus the 500 reward gives 600.
        var menu = Play.Menu(100);
        menu.Press("watchVideoPressed");
        Assert.Equal(600, SecureSaveGameManager.getTotalCoins());
        Assert.Equal("YOU   HAVE:    600", menu.totalCoinsLabel.text);
        Assert.True(menu.congratsRewardDialog.activeSelf);
        Assert.Equal("CONGRATS!    YOU  HAVE  WON  500", menu.label_congrats_text.text);
    }

    [Fact]
    public void RatingPays2500OpensTheStoreAndCongratulatesLaterAndSupportOnlyRates()
    {
        var menu = Play.Menu();
        // SendMessage is used instead of Press so no second passes; this lets the test see the
        // congrats dialog still hidden at 0.7 seconds and shown by 0.9.
        menu.gameObject.SendMessage("rateMePressed");
        Assert.Equal(2500, SecureSaveGameManager.getTotalCoins());
        Assert.True(SecureSaveGameManager.getRatedApp());
        Assert.False(menu.rateMeButton.isEnabled);
        Assert.True(Play.Logged("Application.OpenURL market://details?id="));
        Engine.Wait(0.7f);
        Assert.False(menu.congratsRewardDialog.activeSelf);
        Engine.Wait(0.2f);
        Assert.Equal("CONGRATS!    YOU  HAVE  WON  2500", menu.label_congrats_text.text);

        // A fresh menu resets coins to 0, so the support path can be shown to pay nothing.
        menu = Play.Menu();
        menu.Press("rateMeSupportPressed");
        Assert.True(SecureSaveGameManager.getRatedApp());
        Assert.Equal(0, SecureSaveGameManager.getTotalCoins());
        Assert.False(menu.starRateButton.activeSelf);
        Assert.True(Play.Logged("Application.OpenURL market://details?id="));
    }

    [Fact]
    public void ExitAsksTheSdkThenYesQuitsAndNoCloses()
    {
        var menu = Play.Menu();
        menu.Press("exitPressed");
        Assert.True(Play.Logged("JC SDK: exit prompt"));
        // The exit prompt goes to the SDK, so the test opens the confirm dialog by hand to test
        // its buttons.
        menu.confirmExitDialog.gameObject.SetActive(true);
        menu.confirmExitDialog.alpha = 1;
        menu.Press("exitNoPressed");
        Assert.False(menu.confirmExitDialog.gameObject.activeSelf);
        Assert.False(Application.hasQuit);
        menu.Press("exitYesPressed");
        Assert.True(Application.hasQuit);
        // Application.hasQuit is static and would still be true in later tests unless it is set
        // back.
        Application.hasQuit = false;
    }

    [Fact]
    public void EscapeClosesWhatIsOpenAndOnTheMenuAsksToExit()
    {
        var menu = Play.Menu();
        Engine.Key(KeyCode.Escape);
        Engine.Wait(1);
        Assert.True(Play.Logged("JC SDK: exit prompt"));
        // Each button opens its dialog from the state the previous pair left; car1, for instance,
        // needs the cars dialog that play opened.
        foreach (var (button, dialog) in new[] { ("playPressed", menu.carsDialog.gameObject), ("car1Pressed", menu.levelsDialog.gameObject),
            ("optionsPressed", menu.optionsDialog.gameObject), ("freeCoinsPressed", menu.freeCoinsDialog.gameObject), ("watchVideoPressed", menu.congratsRewardDialog) })
        {
            menu.Press(button);
            Assert.True(dialog.activeSelf, button);
            Engine.Key(KeyCode.Escape);
            Engine.Wait(1);
            Assert.False(dialog.activeSelf, button);
        }
    }

    [Fact]
    public void CarIconTapsUnlockCarsAfter5_10_15AndLevelIconTapsLevel2After3()
    {
        var menu = Play.Menu();
        menu.Press("playPressed");
        // Before each tap the car must still be locked, so car2 unlocks on exactly the 5th tap,
        // car3 on the 10th and car4 on the 15th, counting taps per car.
        foreach (var (taps, owned, button) in new (int, Func<bool>, GameObject)[] {
            (5, () => Globals.hasCar2, menu.buyCar2Button), (10, () => Globals.hasCar3, menu.buyCar3Button), (15, () => Globals.hasCar4, menu.buyCar4Button) })
        {
            for (int tap = 0; tap < taps; tap++)
            {
                Assert.False(owned());
                Tap();
            }
            Assert.True(owned());
            Assert.False(button.activeSelf);
        }
        Assert.True(SecureSaveGameManager.getHasCar4());

        // Car1 opens the levels dialog, where three taps on the same point unlock level 2 and
        // clear the icon.
        menu.Press("car1Pressed");
        for (int tap = 0; tap < 3; tap++)
        {
            Assert.False(Globals.hasLevel2);
            Tap();
        }
        Assert.True(SecureSaveGameManager.getHasLevel2());
        Assert.False(menu.buyLevel2Button.activeSelf);
        Assert.Null(UnityCallOnline.icon);
    }

    [Fact]
    public void ABillingPurchaseThatSucceededUnlocksOrPaysCoins()
    {
        var menu = Play.Menu();
        // Calling purchaseSucceeded directly stands in for billing reporting a completed purchase.
        var billing = new GoogleIABManager();
        billing.purchaseSucceeded(Globals.LEVEL2);
        Assert.True(SecureSaveGameManager.getHasLevel2());
        Assert.False(menu.buyLevel2Button.activeSelf);
        billing.purchaseSucceeded(Globals.CAR_PREM);
        Assert.True(SecureSaveGameManager.getHasCar5());
        Assert.False(menu.buyCar5Button.activeSelf);
        // The totals add up: 7500, then 7500 plus 15000, then 22500 plus 25000, so the packs pay
        // 7500, 15000 and 25000. Each pack is consumed so that it can be bought again.
        foreach (var (pack, coins) in new[] { (Globals.CASH_1X, 7500), (Globals.CASH_15X, 22500), (Globals.CASH_25X, 47500) })
        {
            billing.purchaseSucceeded(pack);
            Assert.Equal(coins, SecureSaveGameManager.getTotalCoins());
            Assert.True(Play.Logged("GoogleIAB consumeProduct " + pack));
        }
        Assert.Equal("YOU   HAVE:    47500", menu.totalCoinsLabel.text);
    }

    [Fact]
    public void TheOtherButtons()
    {
        var menu = Play.Menu();
        menu.Press("freeCoinsPressed");
        Assert.True(menu.freeCoinsDialog.gameObject.activeSelf);
        menu.Press("freeCoinsClosePressed");
        Assert.False(menu.freeCoinsDialog.gameObject.activeSelf);
        // Each dialog is opened by hand, and its OK message must close it.
        foreach (var (dialog, ok) in new[] { (menu.congratsRewardDialog, "congratsRewardOkPressed"),
            (menu.congratsPurchaseDialog15, "congratsPurchaseOkPressed15"), (menu.congratsPurchaseDialog25, "congratsPurchaseOkPressed25") })
        {
            dialog.SetActive(true);
            menu.Press(ok);
            Assert.False(dialog.activeSelf, ok);
        }
        menu.noVidDialog.SetActive(true);
        // Closing the no-video dialog re-enables the watch button.
        menu.watchButton.isEnabled = false;
        menu.Press("noVidOkPressed");
        Assert.False(menu.noVidDialog.activeSelf);
        Assert.True(menu.watchButton.isEnabled);
        menu.rateOnlyDialog.gameObject.SetActive(true);
        menu.Press("rateOnlyClosePressed");
        Assert.False(menu.rateOnlyDialog.gameObject.activeSelf);

        menu.Press("moreGamesIOSPressed");
        Assert.True(Play.Logged("MyPopupAdsManager showInterstitial"));
        menu.Press("ninjaPressed");
        Assert.True(Play.Logged("Application.OpenURL market://search?q=sniper"));
        menu.Press("removeAdsPressed");
        Assert.True(Play.Logged("GoogleIAB purchaseProduct " + Globals.REMOVE_ADS + ": not paid"));
        // The purchase is unpaid, so the remove-ads button stays visible.
        Assert.True(menu.buyRemoveAdsButton.activeSelf);

        // Car2 must still be locked before each callback, so it unlocks on exactly the third
        // video.
        for (int video = 0; video < 3; video++)
        {
            Assert.False(Globals.hasCar2);
            menu.VideoCallback_car2();
        }
        Assert.True(SecureSaveGameManager.getHasCar2());
        Assert.False(menu.buyCar2Button.activeSelf);
        Assert.Equal("Congratulation! Unlock the bule car !", menu.label_congrats_text.text);
    }
}
