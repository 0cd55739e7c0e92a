/*
 * Seeds a data folder with a PlayerPrefs.txt that holds a coin count, runs the game in it through
 * Game.PlayIn, and checks the transcript and the file. LockedRobePage supplies the commands that
 * open a locked Robe item's unlock panel, and each test adds the button it presses there. The last
 * test runs the game twice in one folder so that the second run reads the saved unlock back.
 */
using System.IO;
using System.Linq;
using Xunit;

// Unlocking for coins from a saved game, and the full unlock from the app store.
public class UnlockTests
{
    static string SavedGame(int coins)
    {
        string data = Game.NewDataFolder();
        // The file holds a single "Coins=" line, which the game reads as the player's starting
        // coins.
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "Coins=" + coins + "\n");
        return data;
    }

    // Robe's 8th page is the first locked one: a click on it opens the unlock panel.
    static string[] LockedRobePage(params string[] then)
    {
        return Game.Pages("Robe", 7, new[] { "click MenuItemsLeftElement" }.Concat(then).ToArray());
    }

    [Fact]
    public void UnlockItemPaysItsCostAndTheLocksGo()
    {
        // All Dresses costs 50 coins, so 200 − 50 leaves 150. Both the coin text and its shadow
        // must show the new count.
        string page = Game.After(Game.PlayIn(SavedGame(200), null, LockedRobePage("click UnlockItemBtn")), "click UnlockItemBtn");
        Assert.Contains("CoinsAvailableText: shown, text \"150\"", page);
        Assert.Contains("CoinsAvailableTextShadow: shown, text \"150\"", page);
        Assert.Contains("UnlockPanel: hidden", page);
        foreach (string slot in new[] { "Left", "Top", "Right" })
            Assert.Contains("MenuItems" + slot + "ElementLock: hidden", page);

        // Remove ads costs 100, so 200 − 100 leaves 100, and the banner and its button hide.
        string banner = Game.After(Game.PlayIn(SavedGame(200), null, "click RemoveAdBtn", "click UnlockItemBtn"), "click UnlockItemBtn");
        Assert.Contains("CoinsAvailableText: shown, text \"100\"", banner);
        Assert.Contains("AdMob: banner hidden", banner);
        Assert.Contains("RemoveAdBtn: hidden", banner);
    }

    [Fact]
    public void TooFewCoinsBlinkTheCoinAndChangeNothing()
    {
        string data = SavedGame(49);
        // 49 coins is one short of the 50 the dresses cost.
        string click = Game.After(Game.PlayIn(data, null, LockedRobePage("click UnlockItemBtn")), "click UnlockItemBtn");
        Assert.Contains("CoinIcon: hidden", click);
        // The coin icon blinks and is shown again at the end, so that line closes the click's
        // output.
        Assert.EndsWith("CoinIcon: shown, sprite UI/CoinIcon\n", click);
        Assert.DoesNotContain("Lock: hidden", click);
        Assert.DoesNotContain("UnlockPanel", click);
        Assert.DoesNotContain("CoinsAvailableText", click);
        // A failed purchase leaves the saved file exactly as it was written.
        Assert.Equal("Coins=49\n", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    [Fact]
    public void FullUnlockHappensOnlyWhenTheStoreAnswersPaid()
    {
        string unpaid = Game.After(Game.PlayIn(SavedGame(0), null, LockedRobePage("click FullUnlockBtn")), "click FullUnlockBtn");
        Assert.DoesNotContain("s] ", unpaid);

        // The hook given to PlayIn looks up AppStore by name and invokes its static
        // AnswerPaidInThisTest, which makes the store answer paid in this run. With a null hook
        // the store does not answer paid, and nothing changes.
        string paid = Game.After(Game.PlayIn(SavedGame(0), engine => engine.GetType("AppStore").GetMethod("AnswerPaidInThisTest").Invoke(null, null),
            LockedRobePage("click FullUnlockBtn")), "click FullUnlockBtn");
        Assert.Contains("UnlockPanel: hidden", paid);
        Assert.Contains("MenuItemsLeftElementLock: hidden", paid);
        // A full unlock also clears the locks on both decoration categories and hides the ad.
        Assert.Contains("CategoryHeadDecorLock: hidden", paid);
        Assert.Contains("CategoryRobeDecorLock: hidden", paid);
        Assert.Contains("AdMob: banner hidden", paid);
    }

    [Fact]
    public void SavedUnlockHoldsAfterARestart()
    {
        string data = SavedGame(100);
        // The output of the first run is not used. The second run only needs the unlock and the
        // coins that this run saves into the folder.
        Game.PlayIn(data, null, "click CategoryHeadDecorBtn", "click UnlockItemBtn");
        string restart = Game.PlayIn(data, null, "click CategoryHeadDecorBtn");
        // Hair decoration costs 60, so 100 − 60 leaves 40 after the restart.
        Assert.Contains("CoinsAvailableText: shown, text \"40\"", restart);
        Assert.Contains("CategoryHeadDecorLock: hidden", restart);
        Assert.Contains("MenuItemsLeftElement: shown, sprite Icons/HeadDecor/1", Game.After(restart, "click CategoryHeadDecorBtn"));
    }
}
