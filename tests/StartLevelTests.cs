/*
 * Checks the start level: the menu and loading into the main level, quitting by Escape or by
 * button, the store's score and item display, exchanging total score for items, and in-app
 * purchases decided by the billing answer.
 */
using UnityEngine;
using Xunit;

// The jobs of the start level, played with the start program's commands.
public class StartLevelTests : Play {

	[Fact]
	public void StartShowsTheMenuThenLoadsTheMainLevel(){
		Assert.Contains("music", Engine.sounds);
		Assert.Contains("texture Menu: menu", Run("show"));
		Assert.Equal(new[] { 800, 480 }, new[] { Screen.width, Screen.height });
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		// Time scale is set to 0 here to show that Start resets it to 1. Loading shows 0 % at once
		// and 50 % after 0.03 s.
		Time.timeScale = 0;
		string screen = Run("tap Start", "show");
		Assert.Contains("texture Menu: start", screen);
		Assert.Contains("text Loading: LOADING : 0 %", screen);
		Assert.DoesNotContain("texture Store", screen);
		Assert.Equal(1, Time.timeScale);
		Run("wait 0.03");
		Assert.Contains("LOADING : 50 %", Run("show"));
		EnterMain();
	}

	[Fact]
	public void EscapeAsksToQuitTheProgram(){
		// CANCLE closes the quit dialog, and OK sets Engine.quit.
		Run("key Escape");
		Assert.Contains("gui Game Quit", Run("show"));
		Run("press CANCLE");
		Assert.DoesNotContain("Game Quit", Run("show"));
		Run("key Escape", "press OK");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheQuitButtonQuits(){
		Run("tap Quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheStoreShowsScoresAndItemsUntilClosed(){
		// The prefs are set before the start level is reloaded, and the store then shows them.
		PlayerPrefs.SetInt("TotalScore", 1234);
		PlayerPrefs.SetInt("HighScore", 99);
		PlayerPrefs.SetString("HasZoom", "TRUE");
		Engine.Load("start");
		string screen = Run("tap Store", "show");
		Assert.Contains("gui STORE", screen);
		Assert.Contains("gui MY TOTAL SCORE : 1234", screen);
		Assert.Contains("gui MY HIGH SCORE : 99", screen);
		Assert.Contains("gui MY EQUIPMENT ITEM : ZOOM", screen);
		Assert.DoesNotContain("texture Start", screen);
		screen = Run("press CLOSE", "show");
		Assert.DoesNotContain("STORE", screen);
		Assert.Contains("texture Start", screen);
	}

	[Fact]
	public void ScoreIsExchangedForAnItemOnlyWhenConfirmedAndEnough(){
		// ZOOM costs 1000000: the total drops from 1500000 to 500000 only after OK, and CANCEL
		// leaves HasZoom unset. A second ZOOM exchange reports the item as owned. AMMO fails with
		// 500000, so it costs more than that.
		PlayerPrefs.SetInt("TotalScore", 1500000);
		Engine.Load("start");
		Run("tap Store", "press ZOOM exchange");
		Assert.Contains("gui Exchange Score to ZOOM ? ", Run("show"));
		Run("press CANCEL");
		Assert.Equal("", PlayerPrefs.GetString("HasZoom"));
		Run("press ZOOM exchange", "press OK");
		Assert.Equal("TRUE", PlayerPrefs.GetString("HasZoom"));
		Assert.Equal(500000, PlayerPrefs.GetInt("TotalScore"));
		Assert.Contains("MY TOTAL SCORE : 500000", Run("show"));
		Run("press ZOOM exchange");
		Assert.Contains("You have already zoom Item.", Run("show"));
		Run("press OK", "press AMMO exchange");
		Assert.Contains("Sorry, Your Score is not Enought to Exchange", Run("show"));
		Assert.Equal("", PlayerPrefs.GetString("HasAmmo"));
	}

	[Fact]
	public void BuyingInAppAsksTheBillingWhichAnswersUnpaid(){
		// With HasRadar preset, buying radar gives the already-owned message. The default billing
		// answer counts as unpaid. After billingAnswer is set to iabBuySuccessResult, the ammo
		// purchase succeeds and sets HasAmmo.
		PlayerPrefs.SetString("HasRadar", "TRUE");
		string screen = Run("tap Store", "press buy_zoom", "show");
		Assert.Contains("gui ITEM PURCHASE ERROR", screen);
		Assert.Contains("no payment was made", screen);
		Assert.Equal("", PlayerPrefs.GetString("HasZoom"));
		Run("press OK", "press buy_radar");
		Assert.Contains("You have already RADAR Item.", Run("show"));
		AndroidJavaObject.billingAnswer = "iabBuySuccessResult";
		Run("press OK", "press buy_ammo");
		Assert.Contains("gui ITEM PURCHASE SUCCESS", Run("show"));
		Assert.Equal("TRUE", PlayerPrefs.GetString("HasAmmo"));
	}
}
