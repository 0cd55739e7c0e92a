using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The table of what can be locked, with its prices, and the unlock panel's two buy buttons. An
/// "Item" is an item category of the items menu, "Background" the background menu's category, "Ad"
/// the bottom banner. The coins and what is unlocked are kept in the saved game (PlayerPrefs).
/// </summary>
public class LockedItemsManager : MonoBehaviour
{
    public int ActionType; // 0 - UnlockItemBtn (pays coins), 1 - FullUnlockBtn (buys in the app store)

    public class LockedItem
    {
        public string Type;
        public string Name;
        public int Cost;
        public int LockedItemsCount; // how many pages, counted from the last one, are locked
        public bool WholeCategory;   // the whole category is locked, not only its last pages

        public LockedItem(string type, string name, int cost, int lockedItemsCount, bool wholeCategory)
        {
            Type = type;
            Name = name;
            Cost = cost;
            LockedItemsCount = lockedItemsCount;
            WholeCategory = wholeCategory;
        }
    }

    static readonly List<LockedItem> Items = new List<LockedItem>
    {
        new LockedItem("Item", "Hair", 40, 3, false),
        new LockedItem("Item", "Eyes", 30, 2, false),
        new LockedItem("Item", "Skin", 20, 1, false),
        new LockedItem("Item", "Lips", 20, 1, false),
        new LockedItem("Item", "Robe", 50, 3, false),
        new LockedItem("Item", "Shoes", 30, 1, false),
        new LockedItem("Item", "Gloves", 20, 1, false),
        new LockedItem("Item", "Blush", 20, 1, false),
        new LockedItem("Item", "HeadDecor", 60, 0, true),
        new LockedItem("Item", "RobeDecor", 60, 0, true),
        new LockedItem("Background", "Picture", 40, 0, false), // 0 counts as 1: the last page
        new LockedItem("Ad", "BottomBanner", 100, 0, false),
    };

    public static LockedItem GetItem(string type, string name)
    {
        return Items.Find(item => item.Type == type && item.Name == name);
    }

    public static bool IsFullyUnlocked()
    {
        return PlayerPrefs.GetInt("FullUnlock", 0) == 1;
    }

    public static bool IsLocked(string type, string name)
    {
        return GetItem(type, name) != null && PlayerPrefs.GetInt(type + "." + name, 0) == 0;
    }

    public static bool IsCategoryLocked(string type, string name)
    {
        return IsLocked(type, name) && GetItem(type, name).WholeCategory;
    }

    void Awake()
    {
        // Awake runs at load, before Objects hides the unlock panel that holds these buttons.
        ShowCoins(PlayerPrefs.GetInt("Coins", 0));
    }

    static void ShowCoins(int coins)
    {
        GameObject.Find("CoinsAvailableText").GetComponent<TextMesh>().text = coins.ToString();
        GameObject.Find("CoinsAvailableTextShadow").GetComponent<TextMesh>().text = coins.ToString();
    }

    // Buys what the unlock panel offers: Objects.CurrentType / Objects.UnlockingItem.
    void UnlockItem()
    {
        string type = Objects.CurrentType;
        string name = Objects.UnlockingItem;
        int coins = PlayerPrefs.GetInt("Coins", 0) - GetItem(type, name).Cost;
        if (coins < 0)
        {
            Objects.ShowNotEnoughMoney();
            return;
        }
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt(type + "." + name, 1);
        PlayerPrefs.Save();
        Objects.SetUnlockPanelVisibility(false);
        ShowCoins(coins);
        Objects.ItemUnlockedSuccessfully(type, name);
        MenuItemsLogic.ItemUnlockedSuccessfully(type, name);
        MenuBackgroundLogic.ItemUnlockedSuccessfully(type, name);
    }

    void FullUnlock()
    {
        if (!AppStore.Purchase("FullUnlock"))
            return;
        PlayerPrefs.SetInt("FullUnlock", 1);
        PlayerPrefs.Save();
        Objects.SetUnlockPanelVisibility(false);
        Objects.FullyUnlockInteractive();
        MenuItemsLogic.FullyUnlockInteractive();
        MenuBackgroundLogic.FullyUnlockInteractive();
    }

    void OnMouseDown()
    {
        switch (ActionType)
        {
            case 0: UnlockItem(); break;
            case 1: FullUnlock(); break;
        }
    }
}
