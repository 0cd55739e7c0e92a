/*
 * Runs the background-picker menu. The same component sits on every clickable control in it, and
 * each instance's ActionType decides what its click does. The first instance to start caches the
 * shared scene objects in static fields, loads the default category, draws the first page and
 * hides the menu. Page position, category and page count are static, so all buttons act on one
 * shared page state. Unlock notifications only set JustUnlockedName; the next Update on any
 * instance redraws the page and clears the flag, so each notification causes one redraw.
 */
using UnityEngine;
using System.Collections;

public class MenuBackgroundLogic : MonoBehaviour
{
    public static GameObject MenuBackground           = null;
    public static SpriteRenderer MenuBackgroundLeftElement = null;
    public static SpriteRenderer MenuBackgroundRightElement = null;
    public static GameObject MenuBackgroundPageLeftBtn = null;
    public static GameObject MenuBackgroundPageRightBtn = null;
    public static GameObject MenuBackgroundOKBtn = null;

    /// <summary>
    /// Two thumbnails per page. Item N of a page maps to the resource "Background/" plus its
    /// 1-based overall index.
    /// </summary>
    public static int ElementsOnPage                  = 2;
    
    public int ActionType;  // 0 - Category, 1 - Next page, 2 - Prev page, 3 - Select Item, 4 - OK, 5 - Cancel
    public string Category;
    
    public static string CurrentCategory              = null;
    public static int PagesCount = 0;   
    public static int CurrentPageId = 0;        
    /// <summary>
    /// Per-instance index of the thumbnail this control stands for. LoadPage resets it to -1 on
    /// whichever instance runs the redraw.
    /// </summary>
    public int SelectedElement;        
    public int ElementsCount;

    public static string JustUnlockedName;
    public static GameObject MenuBackgroundLeftElementLock;
    public static GameObject MenuBackgroundRightElementLock;
    
	private void Start () 
    {
        // Only the first instance to start does this setup, because the static fields keep their
        // values after that. The lookups run before the menu root is deactivated, because
        // GameObject.Find only returns active objects.
        if (MenuBackground == null)
        {
            MenuBackground = GameObject.Find("MenuBackground");
            MenuBackgroundLeftElement = GameObject.Find("MenuBackgroundLeftElement").GetComponent<SpriteRenderer>();
            MenuBackgroundRightElement = GameObject.Find("MenuBackgroundRightElement").GetComponent<SpriteRenderer>();
            MenuBackgroundPageLeftBtn = GameObject.Find("MenuBackgroundPageLeftBtn");
            MenuBackgroundPageRightBtn = GameObject.Find("MenuBackgroundPageRightBtn");            
            MenuBackgroundOKBtn = GameObject.Find("MenuBackgroundOKBtn");

            MenuBackgroundLeftElementLock = GameObject.Find("MenuBackgroundLeftElementLock");
            MenuBackgroundRightElementLock = GameObject.Find("MenuBackgroundRightElementLock");
            
            LoadDefault();
            LockItems();
            LoadPage();
            // The menu is hidden only after LoadPage has set its sprites and lock icons, so it is
            // already filled in when ActivateMenuBackgroundGlobal shows it.
            MenuBackground.SetActive(false);
        }
	}

    void LoadDefault()
    {
        CurrentCategory = "Picture";
        // Fixed count for the default category. A switch made through ChangeCategory works the
        // count out from ElementsCount instead.
        PagesCount = 2;
        CurrentPageId = 0;        
    }
    
    void LockItems()
    {
    }

    private bool isLockedPage()
    {
        if (LockedItemsManager.IsFullyUnlocked())
        {
            return false;    
        }
        
        if (!LockedItemsManager.IsLocked("Background", CurrentCategory))
        {
            return false;    
        }
        
        // Page is "last-N" locked
        
        // N counts locked pages from the end. For example, 2 pages and N = 1 lock page 1 only. An N
        // of 0 still counts as 1, so a locked category always has at least its last page locked.
        int N = LockedItemsManager.GetItem("Background", CurrentCategory).LockedItemsCount;
        if (N == 0)
        {
            N = 1;    
        }        
        // With the defaults (2 pages) and N = 1, page 0 is open and page 1 is locked.
        if (CurrentPageId >= PagesCount - N)
        {
            return true;    
        }
        return false;
    }
    
    /// <summary>
    /// The name passed in is the current category name, so both the unlock target and the cost
    /// lookup are keyed by category and not by a single picture.
    /// </summary>
    void ProposeUnlock(string name)
    {
        // "Reset" old name unlocking process
        
        Objects.UnlockingItem = name;
        Objects.CurrentType = "Background";
        Objects.SetUnlockPanelVisibility(true);
        
        int cost = LockedItemsManager.GetItem("Background", name).Cost;
        Objects.UnlockItemsNeededText.text = "Unlock backgrounds: " + cost + " coins";
    }
    
    void ChangeCategory()
    {
        CurrentCategory = Category;
        // Integer division drops any partial page. For example, ElementsCount 5 gives 2 pages, and
        // item 5 is never shown.
        PagesCount = ElementsCount / ElementsOnPage;
        CurrentPageId = 0;        
        LoadPage();
    }
    
    void LoadPage()
    {
        // Setting buttons active
        if (CurrentPageId == 0)
        {
            MenuBackgroundPageLeftBtn.SetActive(false);
        }
        else
        {
            MenuBackgroundPageLeftBtn.SetActive(true);
        }

        // With a single page, both arrows are hidden.
        if (CurrentPageId == PagesCount-1)
        {
            MenuBackgroundPageRightBtn.SetActive(false);
        }
        else
        {
            MenuBackgroundPageRightBtn.SetActive(true);
        }
        
        // << Ajusting images

        int itemId = CurrentPageId * ElementsOnPage;
        MenuBackgroundLeftElement.sprite = Resources.Load<Sprite>("Background/" + (itemId + 1));
        MenuBackgroundRightElement.sprite = Resources.Load<Sprite>("Background/" + (itemId + 2));

        SelectedElement = -1;

        // The lock overlay covers both thumbnails at once, because locking is decided per page.
        if (isLockedPage())
        {
            MenuBackgroundLeftElementLock.SetActive(true);
            MenuBackgroundRightElementLock.SetActive(true);
        }
        else
        {
            MenuBackgroundLeftElementLock.SetActive(false);
            MenuBackgroundRightElementLock.SetActive(false);
        }
        
        // >>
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

        // Page 1 with SelectedElement 1 gives 1*2 + 1 + 1 = 4, the same sprite the right thumbnail
        // shows.
        int absId = CurrentPageId * ElementsOnPage + SelectedElement + 1;
        Objects.BackgroundImage.sprite = Resources.Load<Sprite>("Background/" + absId);
    }

    void HideMenuBackground()
    {
        MenuBackground.SetActive(false);
    }
    
    void ShowMenuItems()
    {
        Objects.CurrentType = "Item";
        MenuItemsLogic.ActivateMenuItemsGlobal();
    }
    
    void ShowMenuBackground()
    {
        MenuBackground.SetActive(true);
    }

    /// <summary>
    /// Shows the click effect for 0.12 s before closing, so the flash is visible. Running it as a
    /// coroutine keeps the frame from blocking.
    /// </summary>
    IEnumerator OKwithEffect()
    {
        Objects.SoundClick.audio.Play();
                
        Objects.ClickEffectOKBtn.renderer.enabled = true;
        yield return new WaitForSeconds(0.12f);
        Objects.ClickEffectOKBtn.renderer.enabled = false;

        HideMenuBackground();
        Objects.ShowFinalButtons();
    }

    IEnumerator CancelWithEffect()
    {
        Objects.SoundClick.audio.Play();
                
        Objects.ClickEffectCancelBtn.renderer.enabled = true;
        yield return new WaitForSeconds(0.12f);
        Objects.ClickEffectCancelBtn.renderer.enabled = false;

        // Cancel leaves the background menu and returns to the item menu instead of the final
        // buttons.
        HideMenuBackground();
        ShowMenuItems();
    }

    void OnMouseDown()
    {
        Debug.Log("Background: OnMouseDown ()");
    
        // While any modal panel is open, clicks on menu controls are ignored. Otherwise the final
        // buttons are hidden before any action, even for an unmatched ActionType.
        if (Objects.UnlockPanelVisible || Objects.HelpPanelVisible || Objects.QuitPanelVisible || Objects.ScreenSavedPanelVisible) return;
        Objects.HideFinalButtons();
        
        switch(ActionType)
        {
            case 0: ChangeCategory(); break;
            case 1: NextElements(); break;
            case 2: PrevElements(); break;
            case 3: SelectElement(); break;
            case 4: StartCoroutine(OKwithEffect()); break;
            case 5: StartCoroutine(CancelWithEffect()); break;
        }
    }
    
    void Update()
    {
        // Whichever instance updates first in a frame does the redraw. Clearing the static flag
        // stops the other instances from repeating it.
        if (JustUnlockedName != null)
        {
            LoadPage();
            JustUnlockedName = null;           
        }
    }
    
    public static void FullyUnlockInteractive()
    {
        Debug.Log("FullyUnlock()");
        // Only raises the flag; the redraw waits for the next Update, which runs on the main loop.
        JustUnlockedName = "FullUnlock";
    }
    
    public static void ItemUnlockedSuccessfully(string type, string name)
    {
        // Notifications for other menus are ignored, so only "Background" unlocks trigger a redraw
        // here.
        if (!type.Equals("Background")) return;
        JustUnlockedName = name;
        Debug.Log("ItemUnlockedSuccessfully(): " + JustUnlockedName);
    }
    
    public static void ActivateMenuBackgroundGlobal()
    {
        MenuBackground.SetActive(true);
    }

}
