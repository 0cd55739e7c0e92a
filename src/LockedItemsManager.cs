using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The table of what can be locked, with its prices. An "Item" is an item category of the items
/// menu, "Background" the background menu's category, "Ad" the bottom banner.
/// </summary>
public class LockedItemsManager : MonoBehaviour
{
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

    public static List<LockedItem> Items = new List<LockedItem>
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
        return false;
    }

    public static bool IsLocked(string type, string name)
    {
        return GetItem(type, name) != null;
    }

    public static bool IsCategoryLocked(string type, string name)
    {
        return IsLocked(type, name) && GetItem(type, name).WholeCategory;
    }
}
