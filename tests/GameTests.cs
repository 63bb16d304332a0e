/*
 * Drives the game through Program.Command and checks scene objects, inventory stacks and stored
 * prefs. Each test's constructor wipes PlayerPrefs and calls Restart, which clears the engine's
 * scene and clock, resets the scripts' statics and rebuilds the scene; a Restart within a test
 * keeps PlayerPrefs and acts as a relaunch. Run captures what commands print, and each frame moves
 * the clock by 1/60 s, so 60 frames are one second.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The tests share the scripts' statics and the stand-in's scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private GameObject campfire, cookButton, notification;
    private Inventory inventory;
    private SoundManager sound;

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    // A new run of the game: its statics start anew and the example's scene is built again; PlayerPrefs stay.
    private void Restart()
    {
        Engine.Clear();
        FireCampHandler.flag = true;
        // Buttonflag is private, so it is reset through reflection.
        typeof(FireCampHandler).GetField("Buttonflag", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        SoundManager.GGTime = SoundManager.GGRepeat = 0;
        Program.BuildScene();
        campfire = GameObject.Find("Campfire");
        cookButton = GameObject.Find("PickupButton").transform.GetChild(1).gameObject;
        notification = GameObject.Find("ItemCraftNotification");
        inventory = GameObject.Find("Inventory").GetComponent<Inventory>();
        sound = SoundManager.Instance;
    }

    /// <summary>
    /// Console output is swapped for a writer and restored in finally, so a throwing command still
    /// leaves the console as it was; unlike Main, errors reach the test.
    /// </summary>
    private static string Run(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Array.ForEach(commands, Program.Command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    private static bool Shown(GameObject parent, int child)
    {
        return parent.transform.GetChild(child).gameObject.activeSelf;
    }

    private int Amount(string itemName)
    {
        // Counts only the first stack of that name; 0 when there is none.
        Item stack = inventory.ItemsInInventory.Find(item => item.itemName == itemName);
        return stack == null ? 0 : stack.itemValue;
    }

    [Fact]
    public void PromptShowsWithinThreeUnitsHidesUpToFourAndStaysBeyond()
    {
        // Campfire is at x=0: at 2 the prompt and cook button show, at 10 they stay, at 3.5 both
        // hide.
        Run("move 2", "frames 1");
        Assert.True(Shown(campfire, 0) && cookButton.activeSelf);
        Run("move 10", "frames 1");
        Assert.True(Shown(campfire, 0) && cookButton.activeSelf);
        Run("move 3.5", "frames 1");
        Assert.False(Shown(campfire, 0) || cookButton.activeSelf);
    }

    [Fact]
    public void CookTakesTenWoodAndOneMeatAndLocksTheCampfires()
    {
        // Cooking takes 10 wood and 1 meat, so 21 and 2 leave 11 and 1, while the stored string
        // keeps the old amounts until frames run; after 61, just over a second, it holds the new
        // ones.
        Run("give Wood 21", "give Meat 2", "send Campfire CookedItem");
        Assert.Equal(11, Amount("Wood"));
        Assert.Equal(1, Amount("Meat"));
        Assert.True(Shown(campfire, 1));
        Assert.Equal("1:21;2:2;", PlayerPrefs.GetString("Inventory"));
        Run("frames 61");
        Assert.Equal("1:11;2:1;", PlayerPrefs.GetString("Inventory"));
        Assert.Equal(0.061f, PlayerPrefs.GetFloat("MeatTimer"), 3);
        // A second request while locked takes nothing, and near the campfire the prompt shows
        // without the cook button.
        Run("send Campfire CookedItem", "move 2", "frames 1");
        Assert.Equal(11, Amount("Wood"));
        Assert.True(Shown(campfire, 0) && !cookButton.activeSelf);
    }

    [Theory]
    [InlineData(9, 1)]
    [InlineData(10, 0)]
    public void TooLittleWoodOrMeatShowsTheNotificationAndTakesNothing(int wood, int meat)
    {
        // Each case is one short, 9 wood or 0 meat; 121 frames, just over two seconds, hide the
        // message again.
        Run("give Wood " + wood, "give Meat " + meat, "send Campfire CookedItem");
        Assert.Equal(wood, Amount("Wood"));
        Assert.True(notification.activeSelf && Shown(notification, 0) && !Shown(campfire, 1));
        Run("frames 121");
        Assert.False(notification.activeSelf || Shown(notification, 0));
    }

    [Fact]
    public void FinishedCookUnlocksAndAddsTheCookedMeatInANewSlot()
    {
        // 1020 frames are 17 seconds; the cooked meat arrives by 60 frames after the timer and
        // fire clear.
        Run("give Wood 10", "give Meat 1", "send Campfire CookedItem", "frames 1020");
        Assert.False(PlayerPrefs.HasKey("MeatTimer") || Shown(campfire, 1) || !FireCampHandler.flag);
        Run("frames 60");
        Assert.Equal(1, Amount("Cooked Meat"));
        Assert.True(notification.activeSelf && Shown(notification, 4));
        Run("frames 121");
        Assert.False(notification.activeSelf);
    }

    [Fact]
    public void CookedMeatJoinsItsStack()
    {
        // Wood and meat are used up and dropped, so the 2 cooked meat plus 1 remain as the only
        // stack.
        Run("give Cooked Meat 2", "give Wood 10", "give Meat 1", "send Campfire CookedItem", "frames 1100");
        Assert.Equal(3, Amount("Cooked Meat"));
        Assert.Single(inventory.ItemsInInventory);
    }

    [Fact]
    public void FullInventoryOpensItsDialogInsteadOfTakingTheCookedMeat()
    {
        // A 1 by 1 inventory: 11 wood leave a stack of 1 in the only slot, so the cooked meat has
        // no room.
        inventory.width = inventory.height = 1;
        Run("give Wood 11", "give Meat 1", "send Campfire CookedItem", "frames 1100");
        Assert.Equal(0, Amount("Cooked Meat"));
        Assert.True(GameObject.Find("InventoryFullDialog").activeSelf);
    }

    [Fact]
    public void CookResumesFromTheSavedFillAfterARestart()
    {
        // The fill saved after 500 frames is read back near 0.5, and the resumed cook takes no
        // more: 12 wood end at 2.
        Run("give Wood 12", "give Meat 1", "send Campfire CookedItem", "frames 500");
        Restart();
        Assert.InRange(campfire.transform.GetChild(0).GetComponent<Image>().fillAmount, 0.5f, 0.51f);
        Run("give Meat 1", "send Campfire CookedItem", "frames 400");
        Assert.Equal(1, Amount("Meat"));
        Run("frames 200");
        Assert.True(FireCampHandler.flag);
        Assert.Equal(1, Amount("Cooked Meat"));
        Assert.Equal(2, Amount("Wood"));
    }

    [Fact]
    public void DatabaseGivesCopiesByIdOrByNameIgnoringCase()
    {
        // Renaming the returned item leaves the database unchanged, so "Burnt" finds nothing while
        // any casing of "Cooked Meat" finds id 49; id 50 does not exist.
        ItemDataBaseList database = (ItemDataBaseList)Resources.Load("ItemDatabase");
        database.getItemByID(49).itemName = "Burnt";
        Assert.Equal(49, database.getItemByName("cOOKED meat").itemID);
        Assert.Null(database.getItemByName("Burnt"));
        Assert.Null(database.getItemByID(50));
    }

    [Fact]
    public void MusicAndEffectsPlayOnTheInstancesSource()
    {
        // Each send prints one line, naming the AudioClip field set in BuildScene.
        Assert.Equal("AudioSource plays second_gameplay_sound\nAudioSource plays first_gameplay_sound\n"
            + "AudioSource plays once button_sound_clip\nAudioSource plays once Spinerroataion\nAudioSource plays once PickupItemSound\n"
            + "AudioSource plays once SparkSound\nAudioSource plays once EatingSound\nAudioSource plays once DrinkingSound\nAudioSource stops\n",
            Run("send SoundManager StartSecondGamePlaySound", "send SoundManager StartGamePlaySound", "send SoundManager ButtonSound",
                "send SoundManager SpinnerRotationSound", "send SoundManager PickUpItemSoundfun", "send SoundManager SparkSoundfun",
                "send SoundManager EatingSoundfun", "send SoundManager DrinkingSoundfun", "send SoundManager StopGamePlaySound"));
    }

    [Fact]
    public void StartAsksForTheAdModeThatTheAndroidSideSets()
    {
        // Start replaces the preset "3" with "0" and calls the Android side; AdsIDPaySuccess then
        // sets the mode from its argument.
        SoundManager.GGInt = "3";
        Assert.Contains("currentActivity.AllgetInt()", Run("send SoundManager Start"));
        Assert.Equal("0", SoundManager.GGInt);
        Run("send SoundManager AdsIDPaySuccess 2");
        Assert.Equal("2", SoundManager.GGInt);
        Assert.Contains("计费取值7", Run("send SoundManager JifeiIDSuccess 7", "send SoundManager CeshiIDSuccess 8"));
    }

    [Theory]
    [InlineData("1", 120)]
    [InlineData("2", 30)]
    [InlineData("3", 15)]
    public void AdsWaitForTheCooldownOfTheirModeAndTwoSecondsBetweenAsks(string mode, int cooldown)
    {
        // Asks come half a second before the cooldown, 870 frames for mode 3, and print no GGinit;
        // 60 frames later AllGGTimeChaPin passes, but AllGGTimeShipin right after waits another
        // 121 frames, over two seconds.
        Run("send SoundManager AdsIDPaySuccess " + mode, "send SoundManager GGClose1 x", "frames " + (cooldown * 60 - 30));
        Assert.DoesNotContain("GGinit", Run("send SoundManager AllGGTimeChaPin", "send SoundManager AllGGTimeShipin"));
        Run("frames 60");
        Assert.Contains("GGinit", Run("send SoundManager AllGGTimeChaPin"));
        Assert.DoesNotContain("GGinit", Run("send SoundManager AllGGTimeShipin"));
        Run("frames 121");
        Assert.Contains("GGinit", Run("send SoundManager AllGGTimeShipin"));
    }

    [Fact]
    public void OtherModesAskNoAdAndOnlyModeOneCloseResetsTheStartTime()
    {
        // With no mode set, no request or 12-second background prints GGinit and the start time
        // stays 0; mode 1 then sets it to the clock on close.
        Assert.DoesNotContain("GGinit", Run("send SoundManager GGClose x", "send SoundManager AllGGTimeChaPin",
            "send SoundManager AllGGTimeShipin", "background 12"));
        Assert.Equal(0f, SoundManager.StartGameTime);
        Run("send SoundManager AdsIDPaySuccess 1", "frames 5", "send SoundManager GGClose x");
        Assert.Equal(Time.realtimeSinceStartup, SoundManager.StartGameTime);
    }

    [Fact]
    public void ReturnFromTheBackgroundAsksAnAdOnlyAfterTenSeconds()
    {
        Run("send SoundManager AdsIDPaySuccess 1");
        Assert.DoesNotContain("GGinit", Run("background 5"));
        Assert.Contains("GGinit", Run("background 12"));
    }

    [Fact]
    public void OnlyARewardedVideoCallsTheRewardBack()
    {
        // The callback from a reward request runs on GGSuccess; after androidGGinit, GGSuccess no
        // longer calls it.
        Assert.Contains("currentActivity.GGShiPin(7)", Run("reward 7"));
        Assert.Contains("Reward callback: True", Run("send SoundManager GGSuccess ok"));
        sound.androidGGinit();
        Assert.DoesNotContain("Reward callback", Run("send SoundManager GGSuccess ok"));
        Assert.Contains("currentActivity.Toast()", Run("send SoundManager androidToast"));
    }
}
