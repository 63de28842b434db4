// The shop's scenes: the buggy and stage carousels, the power-up add-ons and the coin packs.
using UnityEngine;

public static partial class Game
{
    /// <summary>
    /// The buggy carousel leads to the stage carousel, which leads to the power-up scene. Each
    /// carousel gets a key for the entry last shown and a key for the choice made.
    /// </summary>
    static partial void RegisterShop()
    {
        Host.RegisterScene("navigation", () => ShopCarousel("lastSelectedCar", 10, "buggy_", "DuneRiderSelectStage", "selectedBuggy"));
        Host.RegisterScene("DuneRiderSelectStage", () => ShopCarousel("lastSelectedStage", 6, "stage_", "powerUpSelectScene", "selectedStage"));
        Host.RegisterScene("powerUpSelectScene", BuildPowerUpSelect);
        Host.RegisterScene("DuneRiderBuyCoins", BuildBuyCoins);
    }

    /// <summary>What every shop scene holds: the interface camera (about 10 units high, so the
    /// carousel's parking spot at x = 30 is out of view), the touch scene, the coin count, a back
    /// button and a help button.</summary>
    static void ShopBase()
    {
        // Moving the camera to z -10 and setting its size to 5 replaces the pixel scale. The view
        // is 10 units high and centred on the origin, so shop positions run from -5 to 5
        // vertically.
        RayCastManager cam = Parts.InterfaceCamera();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.camera.orthographicSize = 5;
        Parts.Add<DuneRiderInteractiveScene>("_GameEngine");
        var coins = Parts.Add<CoinDisplayNumber>("CoinDisplay", null, new Vector3(4, 4, 0));
        // The coin count's text is a TextDisplay on the same object, not a child.
        coins.coinDisplay = coins.gameObject.AddComponent<TextDisplay>();
        // The back and help buttons are one unit square, placed in the top corners at x -6.5 and
        // 6.5, y 4.
        ShopLabel(Parts.Button<GoSceneButton>("back", null, new Vector3(-6.5f, 4, 0), 1)).destinationScene = "last_selected";
        var help = Parts.Button<HowToPlayButton>("howToPlay", null, new Vector3(6.5f, 4, 0), 1);
        help.displayText = ShopText("label", help.transform, Vector3.zero);
    }

    static TextDisplay ShopText(string name, Transform parent, Vector3 localPos)
    {
        var text = Parts.Add<TextDisplay>(name, parent, localPos);
        text.material = new Material();
        return text;
    }

    /// <summary>
    /// This returns the button it was given with its own type, so a call can flow straight into a
    /// field of the concrete button.
    /// </summary>
    static T ShopLabel<T>(T button) where T : DynamicTextRolloverButton
    {
        button.displayText = ShopText("label", button.transform, Vector3.zero);
        return button;
    }

    /// <summary>
    /// Buy buttons sit on the row y -3 at 1.5 units, with their cost text 0.8 below. prefId is the
    /// same key the entry's select button gets.
    /// </summary>
    static BuyItemButton ShopBuyButton(string name, Transform parent, float x, string type, string id, string prefId)
    {
        var buy = ShopLabel(Parts.Button<BuyItemButton>(name, parent, new Vector3(x, -3, 0), 1.5f));
        buy.copyText = name;
        buy.purchaseType = type;
        buy.purchaseID = id;
        buy.prefId = prefId;
        buy.costDisplay = ShopText("cost", buy.transform, new Vector3(0, -0.8f, 0));
        return buy;
    }

    /// <summary>A ChooseRideController over entries named kind + 1..count, with arrows. Each entry
    /// has a model, stats, a padlock, a select button to the next scene, a buy button and, for the
    /// buggies the shop hires out, a hire button; a stage entry shows its zone data.</summary>
    static void ShopCarousel(string prefId, int count, string kind, string next, string choice)
    {
        ShopBase();
        // Only the exact kind string stage_ turns on the stage type and the zone data; any other
        // kind builds buggy entries.
        bool stage = kind == "stage_";
        Parts.Sound(Parts.Obj("SoundSwishIn"));
        Parts.Sound(Parts.Obj("SoundSwishOut"));
        var controller = Parts.Add<ChooseRideController>("ChooseRideController");
        controller.prefId = prefId;
        controller.rides = new ChooseRide[count];
        for (int i = 0; i < count; i++)
        {
            // Entries are numbered from 1. With kind buggy_ and a count of 10, the ids run from
            // buggy_1 to buggy_10.
            string id = kind + (i + 1);
            var ride = Parts.Add<ChooseRide>(id);
            Transform t = ride.transform;
            ride.itemType = stage ? ChooseRide.ItemType.STAGE : ChooseRide.ItemType.CAR;
            ride.buggy = Parts.Blank("model", t, new Vector3(0, 0.5f, 0)).gameObject;
            ride.stats = Parts.Blank("stats", t, new Vector3(-3, 1, 0)).gameObject;
            ride.padLock = Parts.Blank("padLock", t).gameObject;
            // The select button and the buy button are both placed at world point (0, -3). Every
            // entry also sits at the origin, so all entries overlap as built.
            var select = Parts.Button<SelectObject>("select", t, new Vector3(0, -3, 0), 1.5f);
            select.objectId = id;
            select.prefId = choice;
            select.destinationScene = next;
            ride.selectButton = select;
            ride.buyButton = ShopBuyButton("buy", t, 0, "buy_", id, choice);
            // Only the second and third buggies (i of 1 and 2) get a hire button, at x 2.5 beside
            // the buy button.
            if (!stage && (i == 1 || i == 2)) ride.hireButton = ShopBuyButton("hire", t, 2.5f, "hire_", id, choice);
            if (stage)
            {
                var zone = ride.gameObject.AddComponent<ShowZoneData>();
                // zoneId counts from 1, like the entry's id, so stage_3 gets zone 3.
                zone.zoneId = i + 1;
                zone.selectButton = select;
                // The cast is needed because ShowZoneData takes a BuyItemButton. ShopBuyButton
                // always creates that type.
                zone.buyButton = (BuyItemButton)ride.buyButton;
                zone.zoneTitle = ShopText("zoneTitle", ride.stats.transform, new Vector3(0, 1, 0));
                zone.multiplierDisplay = ShopText("multiplier", ride.stats.transform, Vector3.zero);
                zone.bestScore = ShopText("bestScore", ride.stats.transform, new Vector3(0, -1, 0));
                zone.leaderboardButton = Parts.Button<ButtonGameCenterLeaderboard>("leaderboard", t, new Vector3(3, -3, 0), 1);
            }
            controller.rides[i] = ride;
        }
        foreach (string side in new[] { "left", "right" })
        {
            // The two arrows sit at x -6 and 6 on the centre line, and each points at the same
            // controller.
            var arrow = Parts.Button<ChooseRideArrowButton>(side + "Arrow", null, new Vector3(side == "left" ? -6 : 6, 0, 0), 1.5f);
            arrow.selectDirection = side;
            arrow.chooseRideController = controller;
        }
    }

    /// <summary>The add-on buttons (nitro, fuel, multiplier), the run totals and the race button.</summary>
    static void BuildPowerUpSelect()
    {
        ShopBase();
        var totals = Parts.Add<ManagePowerUp>("PowerUps", null, new Vector3(0, 2, 0));
        Transform t = totals.transform;
        totals.totalNitros = ShopText("totalNitros", t, new Vector3(-4, 0, 0));
        totals.totalFuel = ShopText("totalFuel", t, Vector3.zero);
        totals.totalMultiplier = ShopText("totalMultiplier", t, new Vector3(4, 0, 0));
        string[] items = { "nitro", "fuel", "multiplier" };
        string[] keys = { "TempAddedNitros", "TempAddedFuel", "TempAddedMultiplier" };
        // Index i ties each add button to its item, its stored key and its limit: nitro 3, fuel 3,
        // multiplier 2.
        int[] limits = { 3, 3, 2 };
        for (int i = 0; i < 3; i++)
        {
            // 4 * i - 4 gives x positions -4, 0 and 4, under the three totals two units above in
            // the same order.
            var add = ShopLabel(Parts.Button<AddItemButton>("add_" + items[i], null, new Vector3(4 * i - 4, 0, 0), 1.5f));
            add.copyText = "+";
            add.purchaseType = "buy_";
            add.purchaseID = items[i];
            add.addReference = keys[i];
            add.limit = limits[i];
            add.costDisplay = ShopText("cost", add.transform, new Vector3(0, -0.8f, 0));
        }
        ShopLabel(Parts.Button<GoRaceSceneButton>("go", null, new Vector3(5, -3, 0), 1.5f)).copyText = "go";
    }

    /// <summary>The in-app coin packs that the purchase manager credits.</summary>
    static void BuildBuyCoins()
    {
        ShopBase();
        // Index i pairs a stack number with its coin value; for example, coinstack3 credits 60000.
        // 3 * i - 4.5 spaces the four packs at -4.5, -1.5, 1.5 and 4.5.
        int[] stacks = { 1, 3, 4, 6 };
        int[] values = { 10000, 60000, 150000, 400000 };
        for (int i = 0; i < 4; i++)
        {
            var pack = ShopLabel(Parts.Button<BuyCoinsButton>("coinstack" + stacks[i], null, new Vector3(3 * i - 4.5f, 0, 0), 1.5f));
            pack.copyText = "buy";
            pack.coinValue = values[i];
            pack.purchaseId = "com.renrorel.dunerider.coinstack" + stacks[i];
            // Each pack shows its cost one unit above the button and its price one unit below.
            pack.costDisplay = ShopText("cost", pack.transform, new Vector3(0, 1, 0));
            pack.priceDisplay = ShopText("price", pack.transform, new Vector3(0, -1, 0));
        }
    }
}
