// The game's one scene, made here as the engine's editor would hold it: every object that the
// scripts look up, by those names, with their components and inspector values. Order matters: the
// first Objects must start before MenuBackgroundLogic hides the background menu, and the first
// MenuItemsLogic and MenuBackgroundLogic must not sit on an element, since LoadPage resets the
// SelectedElement of the instance that runs it.
using UnityEngine;

/// <summary>
/// Each object made here joins GameObject.All as it is created, so the order of Build is the order
/// in which the host sends Awake, Start and Update.
/// </summary>
public static class Scene
{
    // Item categories: name, ElementsCount, CanBeRemoved.
    static readonly object[,] Categories =
    {
        { "Hair", 30, false }, { "Eyes", 15, false }, { "Skin", 9, false }, { "Lips", 12, false },
        { "Robe", 30, false }, { "Shoes", 12, true }, { "Gloves", 9, true }, { "Blush", 9, true },
        { "HeadDecor", 12, true }, { "RobeDecor", 12, true },
    };

    public static void Build()
    {
        // Children follow their parent's active state, so making a group such as this one inactive
        // also makes every button in it inactive.
        GameObject hud = Add("ButtonsGroup", null);
        Button<Objects>("MainSoundOnBtn", hud, 0);
        Button<Objects>("MainSoundOffBtn", hud, 0);
        Button<SoundEffects>("SoundOnBtn", hud, 0);
        Button<SoundEffects>("SoundOffBtn", hud, 0);
        // The overlay is a hidden child of its button, so it is also inactive whenever the
        // button's object is.
        Overlay(Button<Objects>("HelpBtn", hud, 4), "HelpBtnClick");
        Overlay(Button<Objects>("RemoveAdBtn", hud, 6), "RemoveAdBtnClick");
        Button<Objects>("MainBackBtn", hud, 1);
        Overlay(Button<Objects>("MainSaveImageBtn", hud, 2), "MainSaveImageBtnClick");
        Overlay(Button<Objects>("MainShareImageBtn", hud, 7), "MainShareImageBtnClick");
        Image("FreeCoinsBtn", hud, "UI/FreeCoinsBtn");
        Image("CoinIcon", hud, "UI/CoinIcon");
        Text("CoinsAvailableText", hud, "0");
        Text("CoinsAvailableTextShadow", hud, "0");
        Image("Logo", null, "UI/Logo");
        Image("ClickEffectOKBtn", null, "UI/ClickEffectOKBtn").renderer.enabled = false;
        Image("ClickEffectCancelBtn", null, "UI/ClickEffectCancelBtn").renderer.enabled = false;

        Image("Background", null, "Background/1");
        for (int i = 0; i < Categories.GetLength(0); i++)
            Image("Character" + Categories[i, 0], null, (bool)Categories[i, 2] ? null : "Character/" + Categories[i, 0] + "/1");

        GameObject items = Add("MenuItems", null);
        for (int i = 0; i < Categories.GetLength(0); i++)
        {
            // These casts must match the table's columns: an int in the second column and a bool
            // in the third, or the cast throws InvalidCastException.
            MenuItemsLogic category = Button<MenuItemsLogic>("Category" + Categories[i, 0] + "Btn", items, 0);
            category.NewCategory = (string)Categories[i, 0];
            category.ElementsCount = (int)Categories[i, 1];
            category.CanBeRemoved = (bool)Categories[i, 2];
            // Only Hair, at row 0, starts with the selected sprite.
            category.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(i == 0 ? "UI/CategorySelected" : "UI/CategoryDeselected");
        }
        // These locks mark the two categories that LockedItemsManager locks as a whole.
        Image("CategoryHeadDecorLock", items, "UI/Lock");
        Image("CategoryRobeDecorLock", items, "UI/Lock");
        string[] slots = { "Left", "Top", "Right" };
        for (int i = 0; i < slots.Length; i++)
        {
            // The three slots get SelectedElement 0, 1 and 2, from left to right.
            Button<MenuItemsLogic>("MenuItems" + slots[i] + "Element", items, 3).SelectedElement = i;
            Image("MenuItems" + slots[i] + "ElementLock", items, "UI/Lock");
        }
        Button<MenuItemsLogic>("MenuItemsPageLeftBtn", items, 2);
        Button<MenuItemsLogic>("MenuItemsPageRightBtn", items, 1);
        Button<MenuItemsLogic>("MenuItemsOKBtn", items, 4);
        Button<MenuItemsLogic>("RemoveItemBtn", items, 5);
        Image("MenuItemsSelectedCategoryBtn", null, "UI/CategorySelected").renderer.enabled = false;
        Image("MenuItemsDeselectedCategoryBtn", null, "UI/CategoryDeselected").renderer.enabled = false;

        GameObject backgrounds = Add("MenuBackground", null);
        MenuBackgroundLogic picture = Button<MenuBackgroundLogic>("CategoryPictureBtn", backgrounds, 0);
        // "Picture" matches the Background entry in LockedItemsManager's table, which is what
        // locks this category's last page.
        picture.Category = "Picture";
        picture.ElementsCount = 4;
        for (int i = 0; i < 2; i++)
        {
            // i * 2 picks Left and Right, so the background menu has two slots, numbered 0 and 1,
            // and no Top.
            Button<MenuBackgroundLogic>("MenuBackground" + slots[i * 2] + "Element", backgrounds, 3).SelectedElement = i;
            Image("MenuBackground" + slots[i * 2] + "ElementLock", backgrounds, "UI/Lock");
        }
        Button<MenuBackgroundLogic>("MenuBackgroundPageLeftBtn", backgrounds, 2);
        Button<MenuBackgroundLogic>("MenuBackgroundPageRightBtn", backgrounds, 1);
        Button<MenuBackgroundLogic>("MenuBackgroundOKBtn", backgrounds, 4);
        Button<MenuBackgroundLogic>("MenuBackgroundCancelBtn", backgrounds, 5);

        GameObject unlock = Image("UnlockPanel", null, "UI/Panel");
        Text("UnlockItemsNeeded3DText", unlock, "");
        // According to LockedItemsManager's field comment, 0 pays coins and 1 buys in the app
        // store. Its Awake finds the coin texts with GameObject.Find, which sees only active
        // objects, so ButtonsGroup must be active in the first frame.
        Button<LockedItemsManager>("UnlockItemBtn", unlock, 0);
        Button<LockedItemsManager>("FullUnlockBtn", unlock, 1);
        Overlay(Button<Objects>("UnlockPanelCancelBtn", unlock, 3), "UnlockPanelCancelBtnClick");

        GameObject help = Image("HelpPanel", null, "UI/Panel");
        Text("HelpPayHeader", help, "Locked items");
        Text("HelpPayText", help, "Unlock them with coins.");
        Text("HelpEarnCoinsHeader", help, "Coins");
        Text("HelpEarnCoinsText", help, "Earn coins with free coin offers.");
        Overlay(Button<Objects>("HelpPanelCloseBtn", help, 5), "HelpPanelCloseBtnClick");

        GameObject quit = Image("QuitPanel", null, "UI/Panel");
        Text("QuitConfirmation3DText", quit, "Quit the game?");
        Button<Objects>("QuitCancelBtn", quit, 8);
        Button<Objects>("QuitOKBtn", quit, 999);

        GameObject saved = Image("ScreenSavedPanel", null, "UI/Panel");
        Text("Saved3DText", saved, "Your picture is saved.");
        Overlay(Button<Objects>("SavedPanelCloseBtn", saved, 9), "SavedPanelCloseBtnClick");

        GameObject perpetual = Add("PerpetualObject", null);
        foreach (string sound in new[] { "SoundClick", "Sparkles", "BackgroundMelodyIntro", "BackgroundMelodyLoop" })
            Add(sound, perpetual).AddComponent<AudioSource>().loop = sound == "BackgroundMelodyLoop";
        // The banner starts hidden, because shown defaults to false.
        Add("AdMob", null).AddComponent<AdMobPlugin>();
    }

    static GameObject Add(string name, GameObject parent)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        return gameObject;
    }

    static GameObject Image(string name, GameObject parent, string sprite)
    {
        GameObject gameObject = Add(name, parent);
        // A null path leaves the sprite null, which Describe prints as "sprite none".
        gameObject.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Resources.Load<Sprite>(sprite);
        return gameObject;
    }

    static void Text(string name, GameObject parent, string text)
    {
        GameObject gameObject = Add(name, parent);
        // The MeshRenderer gives a text object a renderer, so it can be hidden through
        // renderer.enabled just like a sprite.
        gameObject.AddComponent<MeshRenderer>();
        gameObject.AddComponent<TextMesh>().text = text;
    }

    static T Button<T>(string name, GameObject parent, int actionType) where T : MonoBehaviour, new()
    {
        T script = Image(name, parent, "UI/" + name).AddComponent<T>();
        // T must declare a public int field named ActionType: if there is none, GetField returns
        // null and this line throws NullReferenceException, and a field of any other type makes
        // SetValue throw ArgumentException.
        typeof(T).GetField("ActionType").SetValue(script, actionType);
        return script;
    }

    // A click overlay: shown only while its button is pressed.
    static void Overlay(Component button, string name)
    {
        // The overlay is named after its action and takes its sprite from "UI/" plus that name.
        Image(name, button.gameObject, "UI/" + name).renderer.enabled = false;
    }
}
