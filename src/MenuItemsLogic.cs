/*
 * Runs the character-item menu (hair, eyes, dresses and so on). The same component sits on every
 * category button, arrow, thumbnail and action button, and ActionType chooses the behaviour. The
 * first instance to start caches the shared scene objects and category lock icons in static
 * fields, fills the display-name table and draws the first page. Page state is static and shared
 * by all instances. Categories marked removable get one extra last page that shows only the remove
 * button. Locks are decided per category or per trailing pages through LockedItemsManager, and
 * unlock notifications set JustUnlockedName for the next Update to apply. OK closes this menu and
 * opens the background menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuItemsLogic : MonoBehaviour
{
    public static GameObject MenuItems          = null;
    public static SpriteRenderer MenuItemsLeftElement   = null;
    public static SpriteRenderer MenuItemsTopElement    = null;
    public static SpriteRenderer MenuItemsRightElement  = null;
    public static GameObject MenuItemsPageLeftBtn       = null;
    public static GameObject MenuItemsPageRightBtn      = null;
    public static GameObject MenuItemsOKBtn             = null;
    public static GameObject RemoveItemBtn              = null;
    public static SpriteRenderer MenuItemsSelectedCategoryBtn = null;
    public static SpriteRenderer MenuItemsDeselectedCategoryBtn = null;
    public static SpriteRenderer MenuItemsPreviousCategoryBtn = null;

    /// <summary>
    /// Three thumbnails per page (left, top, right), loaded as
    /// "Icons/&lt;category&gt;/&lt;index&gt;" using a 1-based overall index.
    /// </summary>
    public static int ElementsOnPage                    = 3;
    
    public int ActionType;  // 0 - Category, 1 - Next page, 2 - Prev page, 3 - Select Item, 4 - OK, 5 - Remove
    public string NewCategory; // for ActionType = 0: Hair, Eyes, Skin, etc.
    
    public static string CurrentCategory = null; // Hair, Eyes, Skin, etc.
    public static int PagesCount;   
    public static int CurrentPageId;
    public int SelectedElement;        
    public int ElementsCount;
    /// <summary>
    /// Per-button setting, read only by category buttons. ChangeCategory copies it into the static
    /// CurrentCanBeRemoved so that every other instance sees the active category's setting.
    /// </summary>
    public bool CanBeRemoved;
    public static bool CurrentCanBeRemoved;

    public static GameObject CategoryHeadDecorLock;
    public static GameObject CategoryRobeDecorLock;
    public static string JustUnlockedName;
    public static GameObject MenuItemsLeftElementLock;
    public static GameObject MenuItemsRightElementLock;
    public static GameObject MenuItemsTopElementLock;
    
    /// <summary>
    /// Maps category keys to the wording in the unlock prompt. It is filled only inside the Start
    /// guard, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    public static Dictionary<string,string> ItemsName = new Dictionary<string,string>();
    
	void Start () 
    {
        if (MenuItems == null)
        {
            MenuItems       = GameObject.Find("MenuItems");
            MenuItemsLeftElement        = GameObject.Find("MenuItemsLeftElement").GetComponent<SpriteRenderer>();
            MenuItemsTopElement        = GameObject.Find("MenuItemsTopElement").GetComponent<SpriteRenderer>();
            MenuItemsRightElement         = GameObject.Find("MenuItemsRightElement").GetComponent<SpriteRenderer>();
            MenuItemsPageLeftBtn        = GameObject.Find("MenuItemsPageLeftBtn");
            MenuItemsPageRightBtn       = GameObject.Find("MenuItemsPageRightBtn");            
            MenuItemsOKBtn              = GameObject.Find("MenuItemsOKBtn");            
            MenuItemsSelectedCategoryBtn = GameObject.Find("MenuItemsSelectedCategoryBtn").GetComponent<SpriteRenderer>();
            MenuItemsDeselectedCategoryBtn = GameObject.Find("MenuItemsDeselectedCategoryBtn").GetComponent<SpriteRenderer>();
            
            RemoveItemBtn               = GameObject.Find("RemoveItemBtn");
            RemoveItemBtn.SetActive(false);

            CategoryHeadDecorLock = GameObject.Find("CategoryHeadDecorLock");    
            CategoryRobeDecorLock = GameObject.Find("CategoryRobeDecorLock");        
            MenuItemsLeftElementLock = GameObject.Find("MenuItemsLeftElementLock");
            MenuItemsRightElementLock = GameObject.Find("MenuItemsRightElementLock");
            MenuItemsTopElementLock = GameObject.Find("MenuItemsTopElementLock");
        
            // Order matters here. LockItems may set JustUnlockedName, which the first Update turns
            // into a redraw, and LoadPage needs the category from LoadDefault.
            LoadDefault();
            LockItems();
            LoadPage();
            
            ItemsName.Add("Hair", "Hair");  
            ItemsName.Add("Eyes", "Eyes");
            ItemsName.Add("Skin", "Skin tone");
            ItemsName.Add("Lips", "Lips");
            ItemsName.Add("Robe", "Dresses");
            ItemsName.Add("Shoes", "Shoes");
            ItemsName.Add("Gloves", "Gloves");
            ItemsName.Add("Blush", "Blush");
            ItemsName.Add("HeadDecor", "Hair decoration");
            ItemsName.Add("RobeDecor", "Dress decoration");
        }
	}

    void LoadDefault()
    {
        CurrentCategory = "Hair";
        CurrentCanBeRemoved = false;
        // Fixed page count for the default "Hair" category, which starts as not removable. Later
        // switches work the count out in ChangeCategory.
        PagesCount = 10;
        CurrentPageId = 0;        
    }

    void LockItems()
    {
        Debug.Log("LockItems()");
        if (LockedItemsManager.IsFullyUnlocked())
        {
            // Instead of hiding the category locks directly, this reuses the Update path, which
            // hides both decor locks and redraws.
            JustUnlockedName = "FullUnlock";
        }
        else
        {
            // Only the two decor categories have a lock icon on their category button. The icon's
            // visibility follows the current lock state.
            CategoryHeadDecorLock.SetActive(LockedItemsManager.IsLocked("Item", "HeadDecor"));
            CategoryRobeDecorLock.SetActive(LockedItemsManager.IsLocked("Item", "RobeDecor"));
        }
        
        Debug.Log("JustUnlockedName: " + JustUnlockedName);
    }

    void ProposeUnlock(string name)
    {
        // "Reset" old name unlocking process
        
        Objects.UnlockingItem = name;
        Objects.CurrentType = "Item";
        Objects.SetUnlockPanelVisibility(true);
        
        int cost = LockedItemsManager.GetItem("Item", name).Cost;
        string itemName;
        if (!ItemsName.TryGetValue(name, out itemName)) itemName = "item";
        string all = "All ";
        // Decor categories are sold as one item, so their prompt drops "All ". This gives "Unlock
        // Hair decoration: …" as opposed to "Unlock All Dresses: …".
        if (name.Equals("HeadDecor") || name.Equals("RobeDecor")) all = string.Empty;
        Objects.UnlockItemsNeededText.text = "Unlock " + all + itemName + ": " + cost + " coins";
    }
    
    void ChangeCategory()
    {
        // Check if need "Proposition"

        if ( (!LockedItemsManager.IsFullyUnlocked()) && 
                LockedItemsManager.IsCategoryLocked("Item", NewCategory) )
        {
            ProposeUnlock(NewCategory);
            return;
        }
        
        // << "Reset" old name unlocking process

        Objects.SetUnlockPanelVisibility(false);
        
        // >>
        
        SpriteRenderer previousCategoryButton = GameObject.Find("Category" + CurrentCategory + "Btn").GetComponent<SpriteRenderer>();
        // The old button is found while CurrentCategory still names it. The lookup relies on a
        // scene object called "Category<key>Btn" for each category.
        previousCategoryButton.sprite = MenuItemsDeselectedCategoryBtn.sprite;

        CurrentCategory = NewCategory;
        CurrentCanBeRemoved = CanBeRemoved;
        // For example, ElementsCount 12 with CanBeRemoved gives 12/3 + 1 = 5 pages, and page 4
        // holds only the remove button.
        PagesCount = ElementsCount / ElementsOnPage;
        if (CurrentCanBeRemoved)
        {
            PagesCount++;    
        }
        CurrentPageId = 0;       
        LoadPage();

        SpriteRenderer newCategoryButton = GameObject.Find("Category" + CurrentCategory + "Btn").GetComponent<SpriteRenderer>();
        newCategoryButton.sprite = MenuItemsSelectedCategoryBtn.sprite;
    }
    
    private bool isLastPage()
    {
        return CurrentPageId == PagesCount - 1;
    }

    /// <summary>
    /// Page locking applies only when there is no full unlock and the current category is marked
    /// locked in LockedItemsManager. Then the last N item pages are locked, with N taken from the
    /// category's LockedItemsCount and never less than 1.
    /// </summary>
    private bool isLockedPage()
    {
        if (LockedItemsManager.IsFullyUnlocked())
        {
            return false;    
        }
        
        if (!LockedItemsManager.IsLocked("Item", CurrentCategory))
        {
            return false;    
        }
        
        // Page is "RemoveButton"
        
        if (CurrentCanBeRemoved && isLastPage())
        {
            return false;
        }
        
        // Page is "last-N" locked
        
        int T = PagesCount;
        // T counts item pages only. With 5 pages, a remove page and N = 2, T is 4, so pages 2 and
        // 3 are locked and page 4 is not.
        if (CurrentCanBeRemoved) T--; 
        int N = LockedItemsManager.GetItem("Item", CurrentCategory).LockedItemsCount;
        if (N == 0)
        {
            N = 1;    
        }        
        if (CurrentPageId >= T - N)
        {
            return true;    
        }
        return false;
    }

    void LoadPage()
    {
        // Setting buttons active
        if (CurrentPageId == 0)
        {
            MenuItemsPageLeftBtn.SetActive(false);
        }
        else
        {
            MenuItemsPageLeftBtn.SetActive(true);
        }

        if (isLastPage())
        {
            MenuItemsPageRightBtn.SetActive(false);
        }
        else
        {
            MenuItemsPageRightBtn.SetActive(true);
        }
        
        // Setting remove button visible

        if (CurrentCanBeRemoved && isLastPage())
        {
            RemoveItemBtn.SetActive(true);
            MenuItemsLeftElement.sprite = null;
            MenuItemsTopElement.sprite = null;
            MenuItemsRightElement.sprite = null;
            MenuItemsLeftElementLock.SetActive(false);
            MenuItemsRightElementLock.SetActive(false);
            MenuItemsTopElementLock.SetActive(false);
        }
        else
        {
            RemoveItemBtn.SetActive(false);
    
            // Page 2 gives itemId 6, so the icons are "Icons/<category>/7", "/8" and "/9".
            int itemId = CurrentPageId * ElementsOnPage;
            MenuItemsLeftElement.sprite = Resources.Load<Sprite>("Icons/" + CurrentCategory + "/" + (itemId+1));
            MenuItemsTopElement.sprite = Resources.Load<Sprite>("Icons/" + CurrentCategory + "/" + (itemId+2));
            MenuItemsRightElement.sprite = Resources.Load<Sprite>("Icons/" + CurrentCategory + "/" + (itemId+3));

            SelectedElement = -1;

            if (isLockedPage())
            {
                MenuItemsLeftElementLock.SetActive(true);
                MenuItemsRightElementLock.SetActive(true);
                MenuItemsTopElementLock.SetActive(true);
            }
            else
            {
                MenuItemsLeftElementLock.SetActive(false);
                MenuItemsRightElementLock.SetActive(false);
                MenuItemsTopElementLock.SetActive(false);
            }
        }
        
        // Frees icon sprites that the renderers no longer reference after the swap, so paging
        // through categories does not keep old icons loaded.
        Resources.UnloadUnusedAssets();
    }
    
    void PrevElements()
    {
        Objects.SoundClick.audio.Play();

        if (CurrentPageId > 0)
        {
            CurrentPageId--;
            LoadPage();
        }
    }
    
    void NextElements()
    {
        Objects.SoundClick.audio.Play();

         if (CurrentPageId < PagesCount-1)
        {
            CurrentPageId++;
            LoadPage();
        }
    }
    
    void SelectElement()
    {
        if (isLockedPage())
        {
            ProposeUnlock(CurrentCategory);
            return;
        }
        // Needs a scene object called "Character<category>". Page 1 with SelectedElement 2 gives
        // 1*3 + 2 + 1 = 6 and loads "Character/<category>/6".
        SpriteRenderer characterPart = GameObject.Find("Character" + CurrentCategory).GetComponent<SpriteRenderer>();
        int absId = CurrentPageId * ElementsOnPage + SelectedElement + 1;
        characterPart.sprite = Resources.Load<Sprite>("Character/" + CurrentCategory + "/" + absId);
    }

    void RemoveSelectedElement()
    {
        SpriteRenderer characterPart = GameObject.Find("Character" + CurrentCategory).GetComponent<SpriteRenderer>();
        // Clearing the sprite removes this category's part from the character. It can be chosen
        // again later through SelectElement.
        characterPart.sprite = null;
    }

    void HideMenuItems()
    {
        MenuItems.SetActive(false);
    }
    
    void ShowMenuBackground()
    {
        Objects.CurrentType = "Background";
        MenuBackgroundLogic.ActivateMenuBackgroundGlobal();
    }

    /// <summary>
    /// Unlike the background menu, OK here moves forward to the background menu and does not hide
    /// the final buttons.
    /// </summary>
    IEnumerator OKwithEffect()
    {
        Objects.SoundClick.audio.Play();
                
        Objects.ClickEffectOKBtn.renderer.enabled = true;
        yield return new WaitForSeconds(0.12f);
        Objects.ClickEffectOKBtn.renderer.enabled = false;

        HideMenuItems();
        ShowMenuBackground();
    }

    void OnMouseDown()
    {
        Debug.Log("Items: OnMouseDown ()");
    
        // Item clicks are blocked while a modal panel is open, just as in the background menu.
        // Unlike that menu, this one does not hide the final buttons.
        if (Objects.UnlockPanelVisible || Objects.HelpPanelVisible || Objects.QuitPanelVisible || Objects.ScreenSavedPanelVisible) return;
        
        switch(ActionType)
        {
            case 0: ChangeCategory(); break;
            case 1: NextElements(); break;
            case 2: PrevElements(); break;
            case 3: SelectElement(); break;
            case 4: StartCoroutine(OKwithEffect()); break;
            case 5: RemoveSelectedElement(); break;
        }
    }
    
    void Update()
    {
        // Decor unlocks and full unlocks also hide the matching category lock icons. A redraw then
        // refreshes the page locks, and clearing the static flag keeps other instances from
        // repeating the work.
        if (JustUnlockedName != null)
        {
            if (JustUnlockedName.Equals("HeadDecor"))
            {
                CategoryHeadDecorLock.SetActive(false);
            } else if (JustUnlockedName.Equals("RobeDecor"))
            {
                CategoryRobeDecorLock.SetActive(false);
            } else if (JustUnlockedName.Equals("FullUnlock"))
            {
                CategoryHeadDecorLock.SetActive(false);
                CategoryRobeDecorLock.SetActive(false);
            }
            
            LoadPage();
            JustUnlockedName = null;           
        }
    }
    
    public static void ActivateMenuItemsGlobal()
    {
        MenuItems.SetActive(true);
    }
    
    public static void FullyUnlockInteractive()
    {
        Debug.Log("FullyUnlock()");
        JustUnlockedName = "FullUnlock";
    }
    
    public static void ItemUnlockedSuccessfully(string type, string name)
    {
        // Only "Item" unlocks are handled here. The name stored is the category key that
        // ProposeUnlock passed on.
        if (!type.Equals("Item")) return;
        JustUnlockedName = name;
        Debug.Log("ItemUnlockedSuccessfully(): " + JustUnlockedName);
    }
}
