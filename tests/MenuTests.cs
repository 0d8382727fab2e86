/*
 * Menu tests start a fresh Game through Play and feed it command lines: loading the menu scene,
 * setting saved prefs, pressing named buttons, swiping, clicking, switching components and
 * waiting. They then read components of named objects to check what the scripts did. Lines run in
 * order, so everything before a test's first assert is its setup. Waits move game time forward, so
 * scripts can react before a check. Prefs written by one step live in the stub's in-memory
 * PlayerPrefs, where later steps of the same test read them, and Play turns off parallel runs
 * because this state is static.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// After the first 0.1 s the menu's extra texts, the lap map and the track picker must be
	/// hidden or disabled. Each later press is checked on the animator flag or title it sets.
	/// </summary>
	[Fact]
	public void MenuStartHidesAndTheButtonsOpenTheirScreens()
	{
		Game g = Play.Run("load menu", "wait 0.1");
		Assert.False(g.Get<Text>("Title").enabled);
		Assert.False(g.Get<Text>("PriceTag").enabled);
		Assert.False(g.Shown("LapMap"));
		Assert.False(g.Get<LevelSwap>("TrackPicker").enabled);
		g.Run("press Menu Setting");
		Assert.True(g.Get<Animator>("MainMenu").GetBool("upenable"));
		Assert.Equal("Setting", g.Get<Text>("MenuTitle").text);
		g.Run("press Menu MPlay");
		// 0.3 s lets the switch to the track menu finish before the main menu is checked as
		// hidden.
		g.Run("wait 0.3");
		Assert.True(g.Get<Animator>("TrackMenu").GetBool("TrackEnable"));
		Assert.False(g.Shown("MainMenu"));
		Assert.True(g.Get<LevelSwap>("TrackPicker").enabled);
		g.Run("press Menu Garage");
		g.Run("wait 3");
		Transform camera = g.Find("MainCamera").transform;
		Assert.Equal(5.06f, camera.position.x, 2);
		Assert.Equal(278.21f, camera.eulerAngles.y, 1);
	}

	/// <summary>
	/// Entering the garage, settings and track selection in that order opens three screens. Each
	/// back press must close the latest one, and a fourth press with nothing open ends the run.
	/// </summary>
	[Fact]
	public void BackStepsOutOfTrackSelectionThenSettingsThenGarageThenQuits()
	{
		Game g = Play.Run("pref Cars 2", "load menu", "wait 0.1", "press Menu Garage", "press Menu Setting", "press Menu MPlay", "wait 0.5");
		NewMenuScript menu = g.Get<NewMenuScript>("Menu");
		g.Run("press Menu backbutton");
		Assert.True(menu.back);
		Assert.False(g.Shown("LapMap"));
		Assert.Equal(1, menu.settingMenu);
		g.Run("press Menu backbutton");
		Assert.Equal(0, menu.settingMenu);
		Assert.Equal("Menu", menu.MenuTitle.text);
		Assert.True(g.Shown("PrevButton"));
		g.Run("press Menu backbutton");
		Assert.False(g.Shown("PrevButton"));
		Assert.False(menu.rC.enabled);
		// With pref Cars 2 the garage index is 2, and the object shown for it is car3.
		Assert.Equal(2, menu.nB.currentcar);
		Assert.True(g.Shown("car3"));
		Assert.False(g.Shown("car1"));
		Assert.True(g.Running);
		g.Run("press Menu backbutton");
		Assert.False(g.Running);
	}

	/// <summary>
	/// Each label names the state a press would give, not the current one: with music off it reads
	/// On.
	/// </summary>
	[Fact]
	public void SoundTogglesFlipAndLabelTheNextState()
	{
		Game g = Play.Run("load menu", "wait 0.1", "press Menu MusicToggle", "press Menu FxToggle");
		NewMenuScript menu = g.Get<NewMenuScript>("Menu");
		Assert.False(menu.music);
		Assert.False(menu.fx);
		Assert.Equal("On", menu.MonText.text);
		Assert.Equal("On", menu.FonText.text);
		g.Run("press Menu MusicToggle");
		g.Run("press Menu FxToggle");
		Assert.True(menu.music);
		Assert.True(menu.fx);
		Assert.Equal("Off", menu.MonText.text);
		Assert.Equal("Off", menu.FonText.text);
	}

	/// <summary>
	/// Prefs are set first so they are in place when the menu loads; the track menu is then opened
	/// with MPlay.
	/// </summary>
	static Game TrackSelection(params string[] prefs)
	{
		Game g = Play.Run(prefs);
		foreach (string line in new[] { "load menu", "wait 0.1", "press Menu MPlay", "wait 0.1" }) g.Run(line);
		return g;
	}

	/// <summary>
	/// The drag goes 600 pixels left with only 50 of vertical drift, so it counts as a swipe. Index
	/// 1 is shown as Track 2 with the time saved under Level2Best.
	/// </summary>
	[Fact]
	public void SwipeLeftShowsTheNextTrackAndItsBestTime()
	{
		Game g = TrackSelection("pref Level2Best 01:05");
		g.Run("swipe 900 300 300 350");
		LevelSwap swap = g.Get<LevelSwap>("TrackPicker");
		Assert.Equal(1, swap.currentcar);
		Assert.Equal("Track 2", swap.title.text);
		Assert.Equal("01:05", swap.demo.text);
		Assert.True(g.Shown("Track2"));
		Assert.False(g.Shown("Track1"));
	}

	/// <summary>
	/// A rightward drag from index 0 wraps to index 8 (Track 9), and a leftward one from 8 wraps
	/// back to 0, so the list holds nine tracks.
	/// </summary>
	[Fact]
	public void TrackPickerWrapsBothWays()
	{
		Game g = TrackSelection();
		LevelSwap swap = g.Get<LevelSwap>("TrackPicker");
		g.Run("swipe 300 300 900 300");
		Assert.Equal(8, swap.currentcar);
		Assert.Equal("Track 9", swap.title.text);
		Assert.True(g.Shown("Track9"));
		g.Run("swipe 900 300 300 300");
		Assert.Equal(0, swap.currentcar);
		Assert.Equal("Track 1", swap.title.text);
		Assert.False(g.Shown("Track9"));
	}

	/// <summary>
	/// The first drag moves 600 across and 600 down, too steep to count, and the second has zero
	/// length. Neither may change the index.
	/// </summary>
	[Fact]
	public void SteepOrZeroLengthDragDoesNothing()
	{
		Game g = TrackSelection();
		g.Run("swipe 900 300 300 900");
		g.Run("swipe 500 300 500 300");
		Assert.Equal(0, g.Get<LevelSwap>("TrackPicker").currentcar);
		Assert.True(g.Shown("Track1"));
	}

	/// <summary>
	/// Index 2 has 00:00 saved and index 0 has no saved time, and both show N/A. Index 1 shows its
	/// 01:05.
	/// </summary>
	[Fact]
	public void MissingOrZeroBestTimeShowsNA()
	{
		Game g = TrackSelection("pref Level2Best 01:05", "pref Level3Best 00:00");
		Text best = g.Get<LevelSwap>("TrackPicker").demo;
		g.Run("swipe 900 300 300 300");
		g.Run("swipe 900 300 300 300");
		Assert.Equal("N/A", best.text);
		g.Run("swipe 300 300 900 300");
		Assert.Equal("01:05", best.text);
		g.Run("swipe 300 300 900 300");
		Assert.Equal("N/A", best.text);
	}

	/// <summary>
	/// With UnlockLevel 1, index 1 shows Play and index 2 shows Lock, so a track is open while its
	/// index is at most UnlockLevel. The 0.04 s waits let the buttons update.
	/// </summary>
	[Fact]
	public void TracksPastUnlockLevelShowTheLock()
	{
		Game g = TrackSelection("pref UnlockLevel 1");
		g.Run("swipe 900 300 300 300");
		g.Run("wait 0.04");
		Assert.True(g.Shown("Play"));
		Assert.False(g.Shown("Lock"));
		g.Run("swipe 900 300 300 300");
		g.Run("wait 0.04");
		Assert.False(g.Shown("Play"));
		Assert.True(g.Shown("Lock"));
	}

	/// <summary>
	/// LevelSwap is turned off and LevelSwapMob on. The mobile picker's swipe must still move the
	/// index kept in LevelSwap.currentcar.
	/// </summary>
	[Fact]
	public void MobilePickerMovesLevelSwapsSelection()
	{
		Game g = Play.Run("load menu", "wait 0.1", "press Menu MPlay", "enable TrackPicker LevelSwap off", "enable TrackPicker LevelSwapMob on", "wait 0.1", "swipe 300 300 900 300");
		Assert.Equal(8, g.Get<LevelSwap>("TrackPicker").currentcar);
		Assert.Equal("Track 9", g.Get<LevelSwapMob>("TrackPicker").title.text);
		Assert.True(g.Shown("Track9"));
		Assert.False(g.Shown("Track1"));
	}

	/// <summary>
	/// Index 1 plus one right arrow from the starting 2 laps gives Level2, TotalLap 3 and
	/// CurrentLevel 2, with Money saved as 7000.
	/// </summary>
	[Fact]
	public void PlaySavesTheRaceSettingsAndLoadsTheSelectedTrack()
	{
		Game g = TrackSelection("pref UnlockLevel 8");
		g.Run("swipe 900 300 300 300");
		g.Run("press TrackMenu RightArrow");
		g.Run("press TrackMenu Tplay");
		Assert.Equal("Level2", g.Scene);
		Assert.Equal(3, PlayerPrefs.GetInt("TotalLap"));
		Assert.Equal(7000, PlayerPrefs.GetInt("Money"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
	}

	/// <summary>
	/// The left arrow at the minimum keeps 2 laps and hides itself. Five right presses would reach
	/// 7 but stop at 6, which hides the right arrow and shows the left again.
	/// </summary>
	[Fact]
	public void LapCountStaysWithinTwoAndSix()
	{
		Game g = Play.Run("load menu", "wait 0.1", "press TrackMenu leftArrow", "wait 0.04");
		TrackMenuScript laps = g.Get<TrackMenuScript>("TrackMenu");
		Assert.Equal(2, laps.total);
		Assert.False(laps.left.activeSelf);
		for (int i = 0; i < 5; i++) g.Run("press TrackMenu RightArrow");
		g.Run("wait 0.04");
		Assert.Equal(6, laps.total);
		Assert.Equal("6", laps.totalLap.text);
		Assert.False(laps.right.activeSelf);
		Assert.True(laps.left.activeSelf);
	}

	/// <summary>
	/// After the fade the shown car is not owned. Buying it writes Moneys, the purchase list, its
	/// count Adn and cart, and swaps Purchase for Select. Stepping to the next car and back shows
	/// that the car stays owned.
	/// </summary>
	[Fact]
	public void PurchaseBuysTheShownCar()
	{
		Game g = Play.Run("load menu", "wait 0.1", "press Menu Garage", "wait 0.1");
		Assert.True(g.Shown("SelectButton"));
		Assert.False(g.Shown("PurchaseButton"));
		g.Run("enable Fade GameObject on");
		g.Run("wait 3.1");
		Assert.False(g.Shown("SelectButton"));
		Assert.True(g.Shown("PurchaseButton"));
		g.Run("press Wallet purchasef");
		g.Run("wait 0.04");
		Assert.Equal(6800, PlayerPrefs.GetInt("Moneys"));
		Assert.Equal(1, PlayerPrefsX.GetIntArray("Purchasedsss", 0, 14)[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("Adn"));
		Assert.Equal(2, PlayerPrefs.GetInt("cart"));
		Assert.True(g.Shown("SelectButton"));
		Assert.False(g.Shown("PurchaseButton"));
		g.Run("press CarSwitch nexts");
		g.Run("wait 0.04");
		Assert.True(g.Shown("PurchaseButton"));
		g.Run("press CarSwitch prev");
		g.Run("wait 0.04");
		Assert.True(g.Shown("SelectButton"));
		Assert.False(g.Shown("PurchaseButton"));
		g.Run("load menu");
		g.Run("wait 0.04");
		Assert.Equal("6800", g.Get<Text>("MoneyText").text);
		// A save that already holds 14 purchases, none of them car1.
		g.Run("pref Adn 14");
		g.Run("pref Purchasedsss 3,4,5,6,7,8,9,10,11,12,13,14,15,16");
		g.Run("load menu");
		g.Run("wait 0.04");
		g.Run("press Menu Garage");
		g.Run("wait 0.04");
		g.Run("press Wallet purchasef");
		g.Run("wait 0.04");
		// The second purchase costs the same 200 (6800 to 6600) and raises the count from 14 to
		// 15.
		Assert.Equal(6600, PlayerPrefs.GetInt("Moneys"));
		Assert.Equal(15, PlayerPrefs.GetInt("Adn"));
		Assert.True(g.Shown("SelectButton"));
	}

	/// <summary>
	/// Money is set to 100, below the 200 price seen above, so nothing is added or charged, and the
	/// message with its button appears. Ok must hide all three.
	/// </summary>
	[Fact]
	public void InsufficientMoneyBuysNothingAndOkHidesTheMessage()
	{
		Game g = Play.Run("load menu", "wait 0.1", "press Menu Garage", "wait 0.1");
		LevelWallet wallet = g.Get<LevelWallet>("Wallet");
		wallet.Money = 100;
		g.Run("press Wallet purchasef");
		Assert.Equal(0, wallet.add);
		Assert.Equal(100, wallet.Money);
		Assert.True(wallet.Insufficient.enabled);
		Assert.True(wallet.button.activeSelf);
		g.Run("press Wallet Ok");
		Assert.False(wallet.Insufficient.enabled);
		Assert.False(wallet.insufficientt.enabled);
		Assert.False(wallet.button.activeSelf);
	}

	/// <summary>
	/// With pref Cars 1 and the garage entered twice, the car on show is not bought, so Purchase
	/// shows instead of Select.
	/// </summary>
	[Fact]
	public void GarageOffersToBuyACarNotOwned()
	{
		Game g = Play.Run("pref Cars 1", "load menu", "wait 0.1", "press Menu Garage", "press Menu backbutton", "press Menu Garage", "wait 0.1");
		Assert.True(g.Shown("PurchaseButton"));
		Assert.False(g.Shown("SelectButton"));
	}

	/// <summary>
	/// Forward goes from car 0 to car 1, and backward from car 0 to car 2. At 2.9 s the car has not
	/// switched and the fade is still drawn, by 3.1 s it has switched, and by 5.2 s the fade is
	/// hidden. Two more cycles bring both cases back to 0: 1 + 2 = 3 and 2 − 2 = 0 wrap around
	/// three cars.
	/// </summary>
	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 2)]
	public void FadeSwitchesTheGarageCarThenHides(bool forward, int car)
	{
		Game g = Play.Run("load menu", "wait 0.1");
		g.Get<next>("CarSwitch").prevornext = forward;
		g.Run("enable Fade GameObject on");
		g.Run("wait 2.9");
		nextButton garage = g.Get<nextButton>("Garage");
		Assert.Equal(0, garage.currentcar);
		Assert.True(g.Get<Renderer>("Fade").material.color.a > 0);
		g.Run("wait 0.2");
		Assert.Equal(car, garage.currentcar);
		Assert.True(garage.cars[car].activeSelf);
		Assert.False(garage.cars[0].activeSelf);
		Assert.True(g.Shown("Fade"));
		g.Run("wait 2.1");
		Assert.False(g.Shown("Fade"));
		for (int i = 0; i < 2; i++)
		{
			g.Run("enable Fade GameObject on");
			g.Run("wait 5.2");
		}
		Assert.Equal(0, garage.currentcar);
		Assert.False(g.Shown("Fade"));
	}

	/// <summary>
	/// A click at 0,0 picks no car, so car stays 0 and the menu stays hidden. 640,360 is the centre
	/// of the stub's 1280 by 720 screen, where the ray runs straight along the camera's forward
	/// axis; that click saves car 1 and brings back the main menu.
	/// </summary>
	[Fact]
	public void ClickOnAGarageCarSavesItAndStepsBack()
	{
		Game g = Play.Run("load menu", "wait 3", "press Menu Garage", "press Menu backbutton", "press Menu Garage", "wait 2.5", "click 0 0");
		Assert.Equal(0, PlayerPrefs.GetInt("car"));
		Assert.False(g.Shown("MainMenu"));
		g.Run("click 640 360");
		Assert.Equal(1, PlayerPrefs.GetInt("car"));
		Assert.True(g.Shown("MainMenu"));
	}

	/// <summary>
	/// One second in the menu is enough for the camera yaw to reach 10 to 20 degrees. Leaving the
	/// garage with back must disable rotatecam.
	/// </summary>
	[Fact]
	public void GarageCameraTurnsWhileEnabledAndLeavingTheGarageStopsIt()
	{
		Game g = Play.Run("load menu", "wait 1");
		Transform camera = g.Find("MainCamera").transform;
		Assert.InRange(camera.eulerAngles.y, 10f, 20f);
		g.Run("press Menu Garage");
		g.Run("press Menu backbutton");
		Assert.False(g.Get<rotatecam>("MainCamera").enabled);
	}
}
