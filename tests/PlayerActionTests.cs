/*
 * Drives the game through Game.Play and Game.PlayIn, which return a text transcript where each
 * command is echoed after "> " and followed by the object states it changed, and checks that
 * transcript with string assertions. Game.After cuts out what one command produced, stopping
 * before the next command, so each check is tied to a single click or key. Game.Pages builds the
 * commands that reach a given page index of an item category, and Game.NewDataFolder gives a test
 * its own folder for the files the game writes. Each Play call is a separate run, so no test
 * depends on another.
 */
using System.IO;
using System.Linq;
using Xunit;

// One test for each thing a player does, typed into the example's scene, with the rules those rest on.
public class PlayerActionTests
{
    [Fact]
    public void StartShowsHairPageOneAndTheBannerWithEverythingElseHidden()
    {
        // With no commands, Play returns only what the game prints at start-up.
        string start = Game.Play();
        // The trailing newline pins the icon to exactly 1, so a line ending in Icons/Hair/10 or
        // Icons/Hair/12 would not pass.
        Assert.Contains("MenuItemsLeftElement: shown, sprite Icons/Hair/1\n", start);
        Assert.Contains("MenuItemsPageLeftBtn: hidden", start);
        Assert.Contains("MenuItemsPageRightBtn: shown", start);
        Assert.Contains("MenuBackground: hidden", start);
        foreach (string panel in new[] { "UnlockPanel", "HelpPanel", "QuitPanel", "ScreenSavedPanel" })
            Assert.Contains(panel + ": hidden", start);
        foreach (string button in new[] { "MainBackBtn", "MainSaveImageBtn", "MainShareImageBtn" })
            Assert.Contains(button + ": hidden", start);
        // The newline right after "playing" tells this line apart from "sound playing, muted".
        Assert.Contains("BackgroundMelodyLoop: sound playing\n", start);
        Assert.Contains("AdMob: banner shown", start);
        Assert.Contains("RemoveAdBtn: shown", start);
    }

    [Fact]
    public void CategorySwapsTheButtonsAndLoadsItsFirstPage()
    {
        // The same command is passed to Play and to After, so the assertions see only the output
        // of that click and not the start-up lines.
        string click = Game.After(Game.Play("click CategoryEyesBtn"), "click CategoryEyesBtn");
        Assert.Contains("CategoryHairBtn: shown, sprite UI/CategoryDeselected", click);
        Assert.Contains("CategoryEyesBtn: shown, sprite UI/CategorySelected", click);
        // Pages hold three slots, Left, Top and Right, so the Right slot of the first page shows
        // item 3.
        Assert.Contains("MenuItemsRightElement: shown, sprite Icons/Eyes/3", click);
    }

    [Fact]
    public void LockedDecorCategoryOpensTheUnlockPanelInstead()
    {
        // Hair decoration starts locked, so its category button does not load a page.
        string click = Game.After(Game.Play("click CategoryHeadDecorBtn"), "click CategoryHeadDecorBtn");
        Assert.Contains("UnlockItemsNeeded3DText: shown, text \"Unlock Hair decoration: 60 coins\"", click);
        Assert.DoesNotContain("CategoryHeadDecorBtn: shown, sprite UI/CategorySelected", click);
        // No HeadDecor icon anywhere in the output shows that the category's page was never
        // loaded.
        Assert.DoesNotContain("Icons/HeadDecor", click);
    }

    [Fact]
    public void PagesShowIconsArrowsAndTheLastPagesLocked()
    {
        // Robe has 10 pages, the last 3 locked: the 7th page (6) is open, the 8th (7) locked.
        string open = Game.After(Game.Play(Game.Pages("Robe", 6)), "click MenuItemsPageRightBtn");
        // Page n shows items 3n+1 to 3n+3, so page 6 starts at 3×6+1 = 19. After reads from the
        // last of the six repeated right clicks, which is why it sees page 6.
        Assert.Contains("MenuItemsLeftElement: shown, sprite Icons/Robe/19\n", open);
        Assert.DoesNotContain("Lock: shown", open);
        string locked = Game.After(Game.Play(Game.Pages("Robe", 7)), "click MenuItemsPageRightBtn");
        foreach (string slot in new[] { "Left", "Top", "Right" })
            Assert.Contains("MenuItems" + slot + "ElementLock: shown", locked);
        // Page 9 is the last of 10, so its Right slot holds item 3×9+3 = 30 and the right arrow
        // hides.
        string last = Game.After(Game.Play(Game.Pages("Robe", 9)), "click MenuItemsPageRightBtn");
        Assert.Contains("MenuItemsRightElement: shown, sprite Icons/Robe/30", last);
        Assert.Contains("MenuItemsPageRightBtn: hidden", last);
        // Stepping left from page 9 lands on page 8, whose Left slot holds 3×8+1 = 25, and the
        // right arrow comes back.
        string back = Game.After(Game.Play(Game.Pages("Robe", 9, "click MenuItemsPageLeftBtn")), "click MenuItemsPageLeftBtn");
        Assert.Contains("MenuItemsLeftElement: shown, sprite Icons/Robe/25", back);
        Assert.Contains("MenuItemsPageRightBtn: shown", back);
    }

    [Fact]
    public void DressWearsTheItemAndALockedPageOffersTheUnlock()
    {
        // The Top slot of page 1 is item 3×1+2 = 5, and the character wears the same number from
        // Character/Robe.
        string wear = Game.After(Game.Play(Game.Pages("Robe", 1, "click MenuItemsTopElement")), "click MenuItemsTopElement");
        Assert.Contains("CharacterRobe: shown, sprite Character/Robe/5", wear);
        string locked = Game.After(Game.Play(Game.Pages("Robe", 7, "click MenuItemsLeftElement")), "click MenuItemsLeftElement");
        Assert.Contains("UnlockItemsNeeded3DText: shown, text \"Unlock All Dresses: 50 coins\"", locked);
        // A click on a locked item opens the unlock panel and leaves the worn robe unchanged.
        Assert.DoesNotContain("CharacterRobe", locked);
    }

    [Fact]
    public void RemovePageIsNeverLockedAndClearsTheWornItem()
    {
        // Gloves: 9 items, so 3 pages, the last of them locked, and the remove page.
        Assert.Contains("MenuItemsLeftElementLock: shown", Game.After(Game.Play(Game.Pages("Gloves", 2)), "click MenuItemsPageRightBtn"));
        // One run first wears glove 1 from page 0, then turns to page 3, the remove page, and
        // presses the remove button. Each After below reads one of these steps.
        string output = Game.Play(Game.Pages("Gloves", 0, "click MenuItemsLeftElement").Concat(Game.Pages("Gloves", 3, "click RemoveItemBtn")).ToArray());
        Assert.Contains("CharacterGloves: shown, sprite Character/Gloves/1", Game.After(output, "click MenuItemsLeftElement"));
        string removePage = Game.After(output, "click MenuItemsPageRightBtn");
        Assert.Contains("RemoveItemBtn: shown", removePage);
        // The remove page shows no icon in its Left slot.
        Assert.Contains("MenuItemsLeftElement: shown, sprite none", removePage);
        Assert.Contains("MenuItemsPageRightBtn: hidden", removePage);
        // Page 2 is locked, as the line above checks, but the remove page after it shows no locks.
        Assert.DoesNotContain("Lock: shown", removePage);
        // Removing sets the worn gloves sprite to none and keeps the object shown.
        Assert.Contains("CharacterGloves: shown, sprite none", Game.After(output, "click RemoveItemBtn"));
    }

    [Fact]
    public void ItemsOkShowsTheBackgroundMenu()
    {
        string click = Game.After(Game.Play("click MenuItemsOKBtn"), "click MenuItemsOKBtn");
        // The click effect is shown at time zero and, as the last check reads, hidden later within
        // the same command's output.
        Assert.Contains("[0.00s] ClickEffectOKBtn: shown", click);
        Assert.Contains("MenuItems: hidden", click);
        Assert.Contains("MenuBackground: shown", click);
        Assert.Contains("ClickEffectOKBtn: hidden", click);
    }

    [Fact]
    public void BackgroundMenuChoosesAndLocksItsLastPage()
    {
        string output = Game.Play("click MenuItemsOKBtn", "click CategoryPictureBtn", "click MenuBackgroundRightElement",
            "click MenuBackgroundPageRightBtn", "click MenuBackgroundLeftElement");
        // The background menu holds two items a page, so on page 0 the Right slot is background 2.
        Assert.Contains("Background: shown, sprite Background/2", Game.After(output, "click MenuBackgroundRightElement"));
        // Picture's LockedItemsCount is 0, which counts as 1: its last page is locked.
        string page = Game.After(output, "click MenuBackgroundPageRightBtn");
        // Page 1 starts at item 2×1+1 = 3.
        Assert.Contains("MenuBackgroundLeftElement: shown, sprite Background/3", page);
        Assert.Contains("MenuBackgroundLeftElementLock: shown", page);
        Assert.Contains("MenuBackgroundPageRightBtn: hidden", page);
        string locked = Game.After(output, "click MenuBackgroundLeftElement");
        Assert.Contains("UnlockItemsNeeded3DText: shown, text \"Unlock backgrounds: 40 coins\"", locked);
        // A locked background opens the unlock panel and does not change the background sprite.
        Assert.DoesNotContain("Background: shown, sprite", locked);
    }

    [Fact]
    public void BackgroundOkShowsTheFinalButtonsAndCancelGoesBack()
    {
        string ok = Game.After(Game.Play("click MenuItemsOKBtn", "click MenuBackgroundOKBtn"), "click MenuBackgroundOKBtn");
        Assert.Contains("MenuBackground: hidden", ok);
        foreach (string button in new[] { "MainBackBtn", "MainSaveImageBtn", "MainShareImageBtn" })
            Assert.Contains(button + ": shown", ok);
        // Cancel returns from the background menu to the item menu, while OK moves on to the final
        // buttons.
        string cancel = Game.After(Game.Play("click MenuItemsOKBtn", "click MenuBackgroundCancelBtn"), "click MenuBackgroundCancelBtn");
        Assert.Contains("MenuBackground: hidden", cancel);
        Assert.Contains("MenuItems: shown", cancel);
    }

    [Fact]
    public void BackHidesTheFinalButtonsAndShowsTheBackgroundMenu()
    {
        string back = Game.After(Game.Play("click MenuItemsOKBtn", "click MenuBackgroundOKBtn", "click MainBackBtn"), "click MainBackBtn");
        Assert.Contains("MainBackBtn: hidden", back);
        Assert.Contains("MainShareImageBtn: hidden", back);
        Assert.Contains("MenuBackground: shown", back);
    }

    [Fact]
    public void SavingHidesTheHudWritesAPictureAndShowsTheSavedPanel()
    {
        // A new folder for each test means that a picture written by another test cannot make the
        // file check pass.
        string data = Game.NewDataFolder();
        string output = Game.PlayIn(data, null, "click MenuItemsOKBtn", "click MenuBackgroundOKBtn", "click MainSaveImageBtn", "click SavedPanelCloseBtn");
        string save = Game.After(output, "click MainSaveImageBtn");
        // The output is split at "screen captured". The part before it must show the HUD and ad
        // hidden and the logo shown, so the picture is taken without them.
        string during = save.Substring(0, save.IndexOf("screen captured"));
        foreach (string hidden in new[] { "MainBackBtn: hidden", "MainSoundOnBtn: hidden", "CoinIcon: hidden", "CoinsAvailableText: hidden", "AdMob: banner hidden", "RemoveAdBtn: hidden" })
            Assert.Contains(hidden, during);
        Assert.Contains("Logo: shown", during);
        // The saved picture is written under the data folder, in a subfolder named after the game.
        Assert.True(File.Exists(Path.Combine(data, "Princess Dress", "Princess_1.png")));
        string after = save.Substring(save.IndexOf("screen captured"));
        // After the capture the HUD and banner come back, the logo hides, and the saved panel
        // opens.
        foreach (string shown in new[] { "MainBackBtn: shown", "CoinIcon: shown", "AdMob: banner shown", "Logo: hidden", "ScreenSavedPanel: shown" })
            Assert.Contains(shown, after);
        Assert.Contains("ScreenSavedPanel: hidden", Game.After(output, "click SavedPanelCloseBtn"));
    }

    [Fact]
    public void ShareWritesThePictureAndStartsASendIntent()
    {
        string data = Game.NewDataFolder();
        string share = Game.After(Game.PlayIn(data, null, "click MenuItemsOKBtn", "click MenuBackgroundOKBtn", "click MainShareImageBtn"), "click MainShareImageBtn");
        // Unlike Save, Share writes picture.png straight into the data folder.
        Assert.True(File.Exists(Path.Combine(data, "picture.png")));
        Assert.Contains("currentActivity.startActivity(android.content.Intent[setAction(android.content.Intent.ACTION_SEND), "
            + "putExtra(android.content.Intent.EXTRA_STREAM, android.net.Uri.parse(file://" + data + "/picture.png)), setType(image/png)])", share);
        // The final buttons come back only after startActivity is called, so the check searches
        // from that point on.
        Assert.Contains("MainBackBtn: shown", share.Substring(share.IndexOf("startActivity")));
    }

    [Fact]
    public void MusicButtonsMuteAndUnmuteThePlayingMusic()
    {
        // Two pairs of buttons each mute and unmute the music. The music keeps playing in both
        // states, and only the mute flag changes.
        string output = Game.Play("click MainSoundOnBtn", "click MainSoundOffBtn", "click SoundOnBtn", "click SoundOffBtn");
        string off = Game.After(output, "click MainSoundOnBtn");
        Assert.Contains("BackgroundMelodyLoop: sound playing, muted", off);
        Assert.Contains("MainSoundOnBtn: hidden", off);
        Assert.Contains("MainSoundOffBtn: shown", off);
        Assert.Contains("BackgroundMelodyLoop: sound playing\n", Game.After(output, "click MainSoundOffBtn"));
        string soundOff = Game.After(output, "click SoundOnBtn");
        Assert.Contains("BackgroundMelodyLoop: sound playing, muted", soundOff);
        Assert.Contains("SoundOnBtn: hidden", soundOff);
        Assert.Contains("BackgroundMelodyLoop: sound playing\n", Game.After(output, "click SoundOffBtn"));
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        string output = Game.Play("click HelpBtn", "click HelpPanelCloseBtn");
        Assert.Contains("HelpPanel: shown", Game.After(output, "click HelpBtn"));
        Assert.Contains("HelpPanel: hidden", Game.After(output, "click HelpPanelCloseBtn"));
    }

    [Fact]
    public void RemoveAdsOffersTheBannerForCoins()
    {
        string output = Game.Play("click RemoveAdBtn", "click UnlockPanelCancelBtn");
        Assert.Contains("UnlockItemsNeeded3DText: shown, text \"Remove ads: 100 coins\"", Game.After(output, "click RemoveAdBtn"));
        Assert.Contains("UnlockPanel: hidden", Game.After(output, "click UnlockPanelCancelBtn"));
    }

    [Fact]
    public void OpenPanelsBlockTheMenusAndTheHud()
    {
        // With the help panel open, each of these commands has to produce no timestamped line. The
        // check treats the absence of "s] " as the command having changed nothing.
        string[] blocked = { "click CategoryRobeBtn", "click MenuItemsPageRightBtn", "click MenuItemsTopElement", "click MenuItemsOKBtn", "click MainSoundOnBtn", "click RemoveAdBtn" };
        string output = Game.Play(new[] { "click HelpBtn" }.Concat(blocked).ToArray());
        foreach (string command in blocked)
            Assert.DoesNotContain("s] ", Game.After(output, command));

        // The second run opens the unlock panel from the locked background on page 1, then tries
        // two more background controls while that panel is open.
        output = Game.Play("click MenuItemsOKBtn", "click MenuBackgroundPageRightBtn", "click MenuBackgroundLeftElement",
            "click MenuBackgroundRightElement", "click MenuBackgroundPageLeftBtn");
        // A blocked element can still print a message saying it cannot be touched, as long as it
        // prints no timestamped state line.
        Assert.Contains("MenuBackgroundRightElement cannot be touched now", Game.After(output, "click MenuBackgroundRightElement"));
        Assert.DoesNotContain("s] ", Game.After(output, "click MenuBackgroundPageLeftBtn"));
    }

    [Fact]
    public void BackKeyOpensTheQuitPanelWhoseButtonsCancelOrQuit()
    {
        // The quit panel opened by Escape blocks the category button. Cancel closes the panel, and
        // a second Escape followed by OK quits.
        string output = Game.Play("key Escape", "click CategoryRobeBtn", "click QuitCancelBtn", "key Escape", "click QuitOKBtn", "click HelpBtn");
        Assert.Contains("QuitPanel: shown", Game.After(output, "key Escape"));
        Assert.DoesNotContain("s] ", Game.After(output, "click CategoryRobeBtn"));
        Assert.Contains("QuitPanel: hidden", Game.After(output, "click QuitCancelBtn"));
        // The transcript ends at the quit, so the HelpBtn click after it produces no output at
        // all.
        Assert.EndsWith("> click QuitOKBtn\nObjects OnMouseDown - Action type 999\nthe game has quit\n", output);
    }
}
