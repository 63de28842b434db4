/*
 * xUnit tests for the buggy carousel, stage select, buying and hiring with coins, power-up
 * add-ons, and billed coin packs, driven through GameTest's Host and Tap. They also test the
 * ShopCenter, StoreItem and HashArray classes directly. Press checks that the expected alert is
 * open before pressing one of its buttons, so a missing alert fails on its title.
 */
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    static void Tap(string name)
    {
        Tap(GameObject.Find(name).transform);
    }

    static void Press(string alert, string button)
    {
        // Reads as null when no alert is open, so a missing alert fails with the expected title
        // beside null.
        Assert.Equal(alert, EtceteraAndroid.isAlertOpen ? EtceteraAndroid.alertTitle : null);
        EtceteraAndroid.pressAlertButton(button);
    }

    static int Coins()
    {
        return PlayerPrefs.GetInt("_localCoinBank");
    }

    static ChooseRide Ride(string name)
    {
        return GameObject.Find(name).GetComponent<ChooseRide>();
    }

    static void Load(string scene)
    {
        Host.LoadLevel(scene);
        Host.Step(1);
    }

    /// <summary>
    /// A locked ride shows its padlock and buy button and hides select. An unlocked ride shows the
    /// reverse.
    /// </summary>
    static void AssertShows(ChooseRide ride, bool locked)
    {
        Assert.Equal(locked, ride.padLock.renderer.enabled);
        Assert.Equal(locked, ride.buyButton.gameObject.active);
        Assert.Equal(!locked, ride.selectButton.gameObject.active);
    }

    [Fact]
    public void CarouselArrowsWrapSaveSlideAndShowLocks()
    {
        Load("navigation");
        ChooseRide first = Ride("buggy_1"), second = Ride("buggy_2"), last = Ride("buggy_10");
        AssertShows(first, false);
        Tap("leftArrow");
        // Left from the first buggy wraps round to index 9, the tenth.
        Assert.Equal(9, PlayerPrefs.GetInt("lastSelectedCar"));
        Tap("rightArrow");
        // A second tap made while the carousel is still sliding does not move the selection.
        Assert.Equal(9, PlayerPrefs.GetInt("lastSelectedCar"));
        Host.Step(0.2f);
        Assert.InRange(first.transform.position.x, 1, 29);
        Host.Step(0.8f);
        // The slide takes about 1 s to move the outgoing buggy from 0 to 30, and about 1.7 s to
        // bring the new one to 0.
        Assert.Equal(30, first.transform.position.x);
        Assert.InRange(last.transform.position.x, 1, 29);
        Host.Step(0.7f);
        Assert.Equal(0, last.transform.position.x);
        AssertShows(last, true);
        Tap("rightArrow");
        // Right from index 9 wraps back to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("lastSelectedCar"));
        Host.Step(1.7f);
        Tap("rightArrow");
        Host.Step(1.7f);
        Assert.Equal(1, PlayerPrefs.GetInt("lastSelectedCar"));
        Assert.Equal(0, second.transform.position.x);
        AssertShows(second, true);
        Assert.True(second.hireButton.gameObject.active);
    }

    [Fact]
    public void SelectingAStageSavesItAndShowsItsZone()
    {
        PlayerPrefs.SetString("buy_stage_2_isUnlocked", "true");
        PlayerPrefs.SetInt("lastSelectedStage", 1);
        PlayerPrefs.SetInt("bestscore_zone_2", 1234);
        Load("DuneRiderSelectStage");
        var zone = GameObject.Find("stage_2").GetComponent<ShowZoneData>();
        Assert.Equal("Zone 2", zone.zoneTitle.displayText);
        // The zone card shows its title, multiplier label and the saved zone best.
        Assert.Equal("a2", zone.multiplierDisplay.displayText);
        Assert.Equal("best 1234", zone.bestScore.displayText);
        Tap(zone.selectButton);
        Assert.Equal("stage_2", PlayerPrefs.GetString("selectedStage"));
        // Selecting a stage leads to the power-up scene within 2 s of game time.
        Assert.True(StepUntil(() => Application.loadedLevelName == "powerUpSelectScene", 2));
    }

    [Fact]
    public void BuyingWithCoinsAsksFromFiveHundredAndSendsThePoorToTheCoinShop()
    {
        PlayerPrefs.SetInt("_localCoinBank", 5900);
        PlayerPrefs.SetInt("lastSelectedCar", 1);
        Load("navigation");
        ChooseRide ride = Ride("buggy_2");
        var buy = (BuyItemButton)ride.buyButton;
        Tap(buy);
        // Cancel leaves the coins and the label as they were.
        Press("Purchase Item", "Cancel");
        Assert.Equal("buy", buy.displayText.displayText);
        Tap(buy);
        Press("Purchase Item", "Confirm");
        // 5900 falls to 400, so this buggy costs 5500. The coin display updates at once.
        Assert.Equal(400, Coins());
        Assert.True(ShopCenter.DefaultCenter().isAlreadyUnlocked("buy_buggy_2"));
        Assert.Equal("400", GameObject.Find("CoinDisplay").GetComponent<CoinDisplayNumber>().coinDisplay.displayText);
        AssertShows(ride, false);

        Tap("rightArrow");
        Host.Step(2);
        buy = (BuyItemButton)Ride("buggy_3").buyButton;
        Tap(buy);
        // 400 coins cannot buy the next buggy, so the Not Enough Coins alert opens. No Thanks
        // leaves it unchanged, and Yes Please moves to the coin shop without spending.
        Press("Not Enough Coins", "No Thanks");
        Assert.Equal("buy", buy.displayText.displayText);
        Tap(buy);
        Press("Not Enough Coins", "Yes Please");
        Assert.True(StepUntil(() => Application.loadedLevelName == "DuneRiderBuyCoins", 2));
        Assert.Equal(400, Coins());
    }

    [Fact]
    public void HiringABuggyUnderFiveHundredTakesItForTheRunWithoutAsking()
    {
        PlayerPrefs.SetInt("_localCoinBank", 5000);
        PlayerPrefs.SetInt("lastSelectedCar", 1);
        Load("navigation");
        Tap(Ride("buggy_2").hireButton);
        Assert.False(EtceteraAndroid.isAlertOpen);
        // Hiring costs 100 (5000 to 4900) with no alert and selects the buggy for the run.
        Assert.Equal(4900, Coins());
        Assert.Equal("buggy_2", PlayerPrefs.GetString("selectedBuggy"));
        Assert.True(StepUntil(() => Application.loadedLevelName == "DuneRiderSelectStage", 2));
    }

    [Fact]
    public void AddOnsCountUpToTheirLimitAndMatchTheRaceStart()
    {
        PlayerPrefs.SetInt("_localCoinBank", 1000);
        PlayerPrefs.SetString("selectedBuggy", "buggy_3");
        PlayerPrefs.SetString("selectedStage", "stage_2");
        Load("powerUpSelectScene");
        foreach (string add in new[] { "add_nitro", "add_fuel", "add_multiplier", "add_multiplier", "add_multiplier" })
        {
            Tap(add);
            Host.Step(0.6f);
        }
        // The third multiplier tap is refused, so only two are added and charged.
        Assert.Equal(2, PlayerPrefs.GetInt("TempAddedMultiplier"));
        // Nitro costs 5, fuel 20 and each multiplier 50, leaving 875.
        Assert.Equal(1000 - 5 - 20 - 2 * 50, Coins());
        var totals = GameObject.Find("PowerUps").GetComponent<ManagePowerUp>();
        // A fresh ScoreManagement reads the saved add-ons as a race would, and its totals must
        // match the labels on this screen.
        var race = new GameObject("race").AddComponent<ScoreManagement>();
        Assert.Equal("x" + race.nitros, totals.totalNitros.displayText);
        Assert.Equal("" + race.fuelAmount, totals.totalFuel.displayText);
        Assert.Equal("" + race.multiplier, totals.totalMultiplier.displayText);
        Assert.Equal(new[] { 4, 160, 4 }, new[] { race.nitros, (int)race.fuelAmount, race.multiplier });
    }

    [Fact]
    public void CoinPacksAreCreditedOnlyWhenPaidAndTakenBackOnRefund()
    {
        const string pack = "com.renrorel.dunerider.coinstack1";
        try
        {
            IABAndroid.billingSupported = false;
            Load("DuneRiderBuyCoins");
            Tap("coinstack1");
            // Without billing support the button shows an alert instead of buying.
            Press("In-App Billing", "OK");
        }
        finally
        {
            // Restored in finally so a failed assertion above does not leave billing off for later
            // tests.
            IABAndroid.billingSupported = true;
        }
        Host.Reset();
        Load("DuneRiderBuyCoins");
        var button = GameObject.Find("coinstack1").GetComponent<BuyCoinsButton>();
        Tap(button);
        // While the purchase is pending the label shows "<". It returns to "buy" after 0.6 s, and
        // no coins are added until the purchase succeeds.
        Assert.Equal("<", button.displayText.displayText);
        Host.Step(0.6f);
        Assert.Equal("buy", button.displayText.displayText);
        Assert.Equal(0, Coins());
        IABAndroid.simulatePurchaseSucceeded(pack);
        // The pack adds 10000 only when the purchase succeeds, and the refund below takes the same
        // amount back.
        Assert.Equal(10000, Coins());
        Press("Congratulations", "OK");
        IABAndroid.simulatePurchaseRefunded(pack);
        Assert.Equal(0, Coins());
        Press("Refund", "OK");
    }

    [Fact]
    public void ShopUnlocksAndRemembersOnlyOneHitItems()
    {
        ShopCenter shop = ShopCenter.DefaultCenter();
        Assert.False(shop.isAlreadyUnlocked("buy_buggy_2"));
        Assert.True(shop.isAlreadyUnlocked("hire_buggy_2"));
        // Only buy_ items start locked. Hire items and unknown ids count as unlocked.
        Assert.True(shop.isAlreadyUnlocked("no_such_item"));
        shop.unlockItem("hire_buggy_2");
        // Unlocking a hire item saves no key.
        Assert.False(PlayerPrefs.HasKey("hire_buggy_2_isUnlocked"));
        shop.unlockItem("buy_buggy_2");
        Assert.True(shop.isAlreadyUnlocked("buy_buggy_2"));
        Assert.False(shop.isAlreadyUnlocked("buy_buggy_3"));
    }

    [Fact]
    public void StoreItemSyncsFromSavedStateOnlyWhenPricedAndRepeatable()
    {
        var item = new StoreItem { id = "x", pointPrice = 100, tierPrice = 1, oneHit = false };
        // A priced, repeatable item takes its state from the "<id>_isUnlocked" key, while a free
        // item is unlocked with no key at all.
        item.syncSettings();
        Assert.False(item.isUnlocked);
        PlayerPrefs.SetString("x_isUnlocked", "yes");
        item.syncSettings();
        Assert.True(item.isUnlocked);
        var free = new StoreItem { id = "y", pointPrice = 0, tierPrice = 1, oneHit = false };
        free.syncSettings();
        Assert.True(free.isUnlocked);
    }

    [Fact]
    public void HashArrayReindexesOnRemoveAtAndRemovesTheLastOfRepeats()
    {
        var list = new HashArray();
        foreach (string s in new[] { "a", "b", "c" }) list.Add(s);
        list.RemoveAt(1);
        // RemoveAt moves later items down one place, and Get past the end gives null.
        Assert.Equal(new object[] { "a", "c", null }, new[] { list.Get(0), list.Get(1), list.Get(2) });
        list.Add("a");
        // With "a" at index 0 and index 2, Remove takes out the later one, so the order stays a,
        // c.
        list.Remove("a");
        Assert.Equal(2, list.length);
        Assert.Equal(new object[] { "a", "c" }, new[] { list.Get(0), list.Get(1) });
    }
}
