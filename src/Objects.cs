/*
 * Runs the scene's on-screen buttons and panels. The first Start finds the named scene objects and
 * stores them in static fields, hides the panels and final buttons, and then OnMouseDown handles
 * clicks by branching on each instance's ActionType. Static code cannot start coroutines, so
 * ItemUnlockedSuccessfully and ShowNotEnoughMoney only set JustUnlockedName or CoinNeedsBlink, and
 * the next Update acts on them. Each panel's visibility is kept both as its active state and as a
 * flag, and OnMouseDown reads the flags to block most actions while any panel is open. Saving and
 * sharing hide the HUD and the ad banner, capture the screen, then bring them back, and
 * ScreenIsSaving blocks every click in between.
 */
using UnityEngine;
using System.Collections;

public class Objects : MonoBehaviour {
	
	/// <summary>
	/// When true, ScreenShot skips ScreenshotManager.Save but still runs the hide, wait, restore
	/// and Saved-panel steps.
	/// </summary>
	public static bool TestMode = false;
	
	public static SpriteRenderer BackgroundImage;
	
	public static GameObject ClickEffectOKBtn;
	public static GameObject ClickEffectCancelBtn;
	public static GameObject RemoveAdBtn;
	public static GameObject HelpPanelCloseBtnClick;
	public static GameObject HelpBtnClick;
	public static GameObject UnlockPanelCancelBtnClick;
	public static GameObject RemoveAdBtnClick;
	public static GameObject SavedPanelCloseBtn;
	public static GameObject SavedPanelCloseBtnClick;
	public static GameObject ScreenSavedPanel;
	public static GameObject AdMobObject;
	
	public static GameObject MenuBackgroundRightElement;
	public static GameObject MenuBackgroundRightElementLock;
	public static GameObject FreeCoinsBtn;
	public static GameObject FullUnlockBtn;
	public static GameObject UnlockItemBtn;
	public static GameObject Logo;
	public static GameObject MainBackBtn;
	public static GameObject MainSaveImageBtn;
	public static GameObject MainSaveImageBtnClick;
	public static GameObject MainShareImageBtn;
	public static GameObject MainShareImageBtnClick;
	
	public static GameObject UnlockPanel;
	
	public static TextMesh UnlockItemsNeededText;
	public static GameObject UnlockItemsNeeded3DText;
	public static GameObject QuitConfirmation3DText;
	public static TextMesh QuitConfirmationText;
	public static GameObject Saved3DText;
	public static TextMesh SavedText;
	
	public static GameObject HelpPanel;
	public static GameObject QuitPanel;
	
	public static GameObject CoinIcon;
	public static GameObject CoinsAvailableText;
	public static GameObject CoinsAvailableTextShadow;
	public static GameObject HelpPayHeader;
	public static GameObject HelpPayText;
	public static GameObject HelpEarnCoinsHeader;
	public static GameObject HelpEarnCoinsText;
	
	/// <summary>
	/// Each flag is written only together with its panel's SetActive in the matching
	/// Set...Visibility method, and OnMouseDown reads the flags rather than the GameObjects.
	/// </summary>
	public static bool UnlockPanelVisible = false;
	public static bool HelpPanelVisible = false;
	public static bool QuitPanelVisible = false;
	public static bool ScreenSavedPanelVisible = false;
	
	/// <summary>
	/// ProposeRemoveBanner sets these to "BottomBanner" and "Ad". This class writes them but never
	/// reads them.
	/// </summary>
	public static string UnlockingItem;
	public static string CurrentType = "Item";
	
	/// <summary>
	/// Holds a pending unlock notice. It is set only for "Ad" types and is cleared by the first
	/// Update that handles it.
	/// </summary>
	public static string JustUnlockedName;
	
	public static GameObject SoundClick;
	public static GameObject Sparkles;
	public static GameObject MainSoundOnBtn;
	public static GameObject MainSoundOffBtn;
	public static GameObject ButtonsGroup;

	/// <summary>
	/// Set per clickable object and chosen by OnMouseDown's switch; for example 2 saves a
	/// screenshot, 7 shares and 999 quits.
	/// </summary>
	public int ActionType = 0;
		
	public static bool GUIShown = false; // whether the HUD is shown or hidden
	public static bool CoinNeedsBlink = false; // whether the number of coins available needs blinking
	
	public static bool SceneLoaded = false;
	
	public static bool EscButtonNeedsHandling = false;
	
	void Start () {
		// The fields are static and every instance runs Start, so this null check makes the lookup
		// run only once. Unity's == treats a destroyed object as null, so the lookup runs again
		// after a new scene replaces the old Background.
		if(BackgroundImage == null)
		{			
			// GameObject.Find returns only active objects, so every object looked up here, panels
			// included, must be active when the scene starts; the panels are hidden further down.
			BackgroundImage = GameObject.Find("Background").GetComponent<SpriteRenderer>();
			
			ClickEffectOKBtn = GameObject.Find("ClickEffectOKBtn");
			ClickEffectCancelBtn = GameObject.Find("ClickEffectCancelBtn");
			FreeCoinsBtn = GameObject.Find("FreeCoinsBtn");
			FullUnlockBtn = GameObject.Find("FullUnlockBtn");
			UnlockItemBtn = GameObject.Find("UnlockItemBtn");
			RemoveAdBtn = GameObject.Find("RemoveAdBtn");
			HelpPanelCloseBtnClick = GameObject.Find("HelpPanelCloseBtnClick");
			HelpBtnClick = GameObject.Find("HelpBtnClick");
			UnlockPanelCancelBtnClick = GameObject.Find("UnlockPanelCancelBtnClick");
			RemoveAdBtnClick = GameObject.Find("RemoveAdBtnClick");
			SavedPanelCloseBtn = GameObject.Find("SavedPanelCloseBtn");
			SavedPanelCloseBtnClick = GameObject.Find("SavedPanelCloseBtnClick");
			MainBackBtn = GameObject.Find("MainBackBtn");
			MainSaveImageBtn = GameObject.Find("MainSaveImageBtn");
			MainSaveImageBtnClick = GameObject.Find("MainSaveImageBtnClick");
			MainShareImageBtn = GameObject.Find("MainShareImageBtn");
			MainShareImageBtnClick = GameObject.Find("MainShareImageBtnClick");
			ButtonsGroup = GameObject.Find("ButtonsGroup");
			
			MenuBackgroundRightElement = GameObject.Find("MenuBackgroundRightElement");
			MenuBackgroundRightElementLock =  GameObject.Find("MenuBackgroundRightElementLock");
			
			UnlockItemsNeeded3DText = GameObject.Find("UnlockItemsNeeded3DText");
			// Sets the text's sorting layer ID to its parent renderer's ID plus one. Both the
			// parent and its renderer must exist, or this line dereferences null.
			UnlockItemsNeeded3DText.renderer.sortingLayerID = UnlockItemsNeeded3DText.transform.parent.renderer.sortingLayerID + 1;
			UnlockItemsNeededText = UnlockItemsNeeded3DText.GetComponent<TextMesh>();
			
			QuitConfirmation3DText = GameObject.Find("QuitConfirmation3DText");
			QuitConfirmation3DText.renderer.sortingLayerID = QuitConfirmation3DText.transform.parent.renderer.sortingLayerID + 1;
			QuitConfirmationText = QuitConfirmation3DText.GetComponent<TextMesh>();
			
			Saved3DText = GameObject.Find("Saved3DText");
			Saved3DText.renderer.sortingLayerID = Saved3DText.transform.parent.renderer.sortingLayerID + 1;
			SavedText = Saved3DText.GetComponent<TextMesh>();
			
			HelpPayHeader = GameObject.Find("HelpPayHeader");
			HelpPayText = GameObject.Find("HelpPayText");
			HelpEarnCoinsHeader = GameObject.Find("HelpEarnCoinsHeader");
			HelpEarnCoinsText = GameObject.Find("HelpEarnCoinsText");
			
			// The help panel texts get the same parent-plus-one sorting layer ID as the texts
			// above.
			HelpPayHeader.renderer.sortingLayerID = HelpPayHeader.transform.parent.renderer.sortingLayerID + 1;
			HelpPayText.renderer.sortingLayerID = HelpPayText.transform.parent.renderer.sortingLayerID + 1;
			HelpEarnCoinsHeader.renderer.sortingLayerID = HelpEarnCoinsHeader.transform.parent.renderer.sortingLayerID + 1;
			HelpEarnCoinsText.renderer.sortingLayerID = HelpEarnCoinsText.transform.parent.renderer.sortingLayerID + 1;
			
			SoundClick = GameObject.Find("SoundClick");
			Sparkles = GameObject.Find("Sparkles");
			MainSoundOnBtn = GameObject.Find("MainSoundOnBtn");
			MainSoundOffBtn = GameObject.Find("MainSoundOffBtn");
			Logo = GameObject.Find("Logo");
			// The Logo stays inactive until RemoveObjectsForScreenshot turns it on for the
			// capture.
			Logo.SetActive(false);
			
			UnlockPanel = GameObject.Find("UnlockPanel");
			HelpPanel = GameObject.Find("HelpPanel");
			QuitPanel = GameObject.Find("QuitPanel");
			ScreenSavedPanel = GameObject.Find("ScreenSavedPanel");
			
			// These calls use the objects found above, so they must come after the lookups. The
			// sound buttons follow SoundEffects.MusicOn, which may have been toggled before this
			// scene loaded.
			HideFinalButtons();
			SetUnlockPanelVisibility(false);
			SetHelpPanelVisibility(false);
			SetQuitPanelVisibility(false);
			SetScreenSavedPanelVisibility(false);
			MainSoundOnBtn.SetActive(SoundEffects.MusicOn);
			MainSoundOffBtn.SetActive(!SoundEffects.MusicOn);
			
			CoinsAvailableText = GameObject.Find("CoinsAvailableText");
			CoinsAvailableTextShadow = GameObject.Find("CoinsAvailableTextShadow");
			CoinIcon = GameObject.Find("CoinIcon");
			
			// AdMobObject may be null; the banner methods check it, but they use RemoveAdBtn
			// without a check.
			AdMobObject = GameObject.Find("AdMob");
			
			Screen.sleepTimeout = SleepTimeout.NeverSleep; // keeps the screen from dimming
			SceneLoaded = true;
			GUIShown = false; // a loaded scene gets its ad state applied again
		}
	}
	
	void Awake() 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep; // keeps the screen from dimming
	}
	
	// hides the AdMobObject (bottom banner)
	static void HideAdBanner()
	{
		if (AdMobObject != null) {
			AdMobPlugin adMob = AdMobObject.GetComponent<AdMobPlugin>();
			if (adMob != null)
				adMob.Hide();
		}	
		
		RemoveAdBtn.SetActive(false);
		Debug.Log("Ad baner was removed");
	}
	
	/// <summary>
	/// Returns and leaves everything unchanged when the game is fully unlocked or the
	/// "Ad"/"BottomBanner" item is no longer locked. Otherwise it shows the banner, if the plugin
	/// is present, and the RemoveAdBtn.
	/// </summary>
	static void ShowAdBannerIfNotUnlocked()
	{
		if (LockedItemsManager.IsFullyUnlocked() || !LockedItemsManager.IsLocked("Ad", "BottomBanner"))
			return;
		
		if (AdMobObject != null) {
			AdMobPlugin adMob = AdMobObject.GetComponent<AdMobPlugin>();
			if (adMob != null)
				adMob.Show();
		}
		
		RemoveAdBtn.SetActive(true);
		Debug.Log("Ad baner was restored");
	}
	
	/// <summary>
	/// Hiding first and then showing only when still locked gives the right state from any starting
	/// point: a bought banner ends hidden, an unbought one ends visible.
	/// </summary>
	void AfterSceneLoaded()
	{
		HideAdBanner();
		ShowAdBannerIfNotUnlocked();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GUIShown is static, so this runs once across all instances, and again after each scene
		// load.
		if (!GUIShown)
		{
			AfterSceneLoaded();
			GUIShown = true;
		}
		
		// Every Objects instance runs Update, so the first instance to see this flag handles it
		// and clears it. The same holds for CoinNeedsBlink below.
		if (JustUnlockedName != null) {
			UnlockSceneElementInteractive();
			JustUnlockedName = null;
		}
		
		if (CoinNeedsBlink) {
			StartCoroutine(BlinkCoin());
			CoinNeedsBlink = false;
		}
		
		// The phone's back key asks whether to quit.
		if (Input.GetKeyDown(KeyCode.Escape))
			SetQuitPanelVisibility(true);
	}
	
	/// <summary>
	/// Hides the banner and RemoveAdBtn outright, without checking the lock state.
	/// </summary>
	public static void FullyUnlockInteractive()
	{
		HideAdBanner();
	}
	
	void UnlockSceneElementInteractive()
	{
		// Acts only when the reported name is the banner and LockedItemsManager confirms it is
		// unlocked; any other name is ignored.
		if (JustUnlockedName.Equals("BottomBanner") && !LockedItemsManager.IsLocked("Ad", "BottomBanner")) {
			HideAdBanner();
		}
		
	}
	
	/// <summary>
	/// While the unlock panel is open, both right-side menu background objects move to "Ignore
	/// Raycast" so clicks pass through them. Closing the panel puts them back on "Menu background".
	/// </summary>
	public static void SetUnlockPanelVisibility(bool visibility)
	{
		UnlockPanel.SetActive(visibility);
		UnlockPanelVisible = visibility;
		if (UnlockPanelVisible) {
			MenuBackgroundRightElement.layer = LayerMask.NameToLayer("Ignore Raycast");
			MenuBackgroundRightElementLock.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
		else
		{
			MenuBackgroundRightElement.layer = LayerMask.NameToLayer("Menu background");
			MenuBackgroundRightElementLock.layer = LayerMask.NameToLayer("Menu background");
		}
	}
	
	/// <summary>
	/// Like the other setters, this keeps the panel's active state and its flag in step; changing
	/// one without the other would make OnMouseDown block clicks wrongly or let them through.
	/// </summary>
	public static void SetHelpPanelVisibility(bool visibility)
	{
		HelpPanel.SetActive(visibility);
		HelpPanelVisible = visibility;
	}
	
	public static void SetQuitPanelVisibility(bool visibility)
	{
		QuitPanel.SetActive(visibility);
		QuitPanelVisible = visibility;
	}
	
	public static void SetScreenSavedPanelVisibility(bool visibility)
	{
		ScreenSavedPanel.SetActive(visibility);
		ScreenSavedPanelVisible = visibility;
	}
	
	/// <summary>
	/// Works like SoundEffects.ToggleBackgroundMusic, but updates this scene's MainSound buttons
	/// rather than SoundOnBtn and SoundOffBtn.
	/// </summary>
	void ToggleBackgroundMusic()
	{
		SoundEffects.MusicOn = !SoundEffects.MusicOn;
		MainSoundOnBtn.SetActive(SoundEffects.MusicOn);
		MainSoundOffBtn.SetActive(!SoundEffects.MusicOn);
		SoundEffects.SetMusicEnabled(SoundEffects.MusicOn);
	}
	
	/// <summary>
	/// Turns off the save and share pressed overlays as well as the three buttons. ShowFinalButtons
	/// turns the buttons back on but leaves the overlays off.
	/// </summary>
	public static void HideFinalButtons()
	{
		MainBackBtn.SetActive(false);
		MainSaveImageBtn.SetActive(false);
		MainSaveImageBtnClick.renderer.enabled=false;
		MainShareImageBtn.SetActive(false);
		MainShareImageBtnClick.renderer.enabled=false;
	}
	
	void ShowMenuBackground()
	{
		MenuBackgroundLogic.ActivateMenuBackgroundGlobal();
	}
	
	/// <summary>
	/// All the ...WithEffect coroutines follow the same pattern: play the click sound, show the
	/// pressed overlay for 0.12 s, hide it, then act.
	/// </summary>
	IEnumerator CancelWithEffect()
	{
		SoundClick.audio.Play();
		ClickEffectCancelBtn.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		ClickEffectCancelBtn.renderer.enabled=false;
		HideFinalButtons();
		ShowMenuBackground();
	}
	
	/// <summary>
	/// True from RemoveObjectsForScreenshot until RestoreObjectsAfterScreenshot; in between,
	/// OnMouseDown ignores every click, panel closers included.
	/// </summary>
	static bool ScreenIsSaving = false;
	
	/// <summary>
	/// Turns off renderers rather than deactivating the objects, so the objects stay active and are
	/// back on screen as soon as Restore turns their renderers on. The Logo is switched on so that
	/// it appears in the capture.
	/// </summary>
	void RemoveObjectsForScreenshot()
	{
		ScreenIsSaving = true;
		MainBackBtn.renderer.enabled=false;
		MainSaveImageBtn.renderer.enabled=false;
		MainShareImageBtn.renderer.enabled=false;
		MainSoundOnBtn.renderer.enabled=false;
		MainSoundOffBtn.renderer.enabled=false;
		
		HideAdBanner();
		
		CoinsAvailableText.renderer.enabled=false;
		CoinsAvailableTextShadow.renderer.enabled=false;
		CoinIcon.renderer.enabled=false;
		
		Logo.SetActive(true);
	}
	
	/// <summary>
	/// Brings the banner back only through ShowAdBannerIfNotUnlocked, so a removed ad stays hidden
	/// after the capture.
	/// </summary>
	void RestoreObjectsAfterScreenshot()
	{
		MainBackBtn.renderer.enabled=true;
		MainSaveImageBtn.renderer.enabled=true;
		MainShareImageBtn.renderer.enabled=true;
		MainSoundOnBtn.renderer.enabled=true;
		MainSoundOffBtn.renderer.enabled=true;
		
		ShowAdBannerIfNotUnlocked();
		
		CoinsAvailableText.renderer.enabled=true;
		CoinsAvailableTextShadow.renderer.enabled=true;
		CoinIcon.renderer.enabled=true;
		
		Logo.SetActive(false);
		
		ScreenIsSaving = false;
		
	}
	
	/// <summary>
	/// Timeline: at 0 s the pressed overlay appears and the HUD is hidden; at 0.1 s the overlay
	/// goes off and the save coroutine starts; at 1.1 s the HUD is restored and the Saved panel
	/// opens. The save is started but not waited for, so the restore comes one second later whether
	/// or not it has finished.
	/// </summary>
	IEnumerator ScreenShot()
	{
		MainSaveImageBtnClick.renderer.enabled=true;
		RemoveObjectsForScreenshot();
		Sparkles.audio.Play();
		
		yield return new WaitForSeconds(0.1f);
		MainSaveImageBtnClick.renderer.enabled=false;
		
		if (!TestMode) {
			StartCoroutine(ScreenshotManager.Save("Princess","Princess Dress",false));
		}
		
		yield return new WaitForSeconds(1f);
		RestoreObjectsAfterScreenshot();
		SetScreenSavedPanelVisibility(true);
	}
	
	/// <summary>
	/// Unlike ScreenShot, this waits for the pressed overlay to clear before hiding the HUD, so the
	/// overlay is not captured. On mobile, Unity writes a relative CaptureScreenshot name under
	/// persistentDataPath, which is the path the URI below is built from.
	/// </summary>
	IEnumerator Share()
	{
		MainShareImageBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.1f);
		MainShareImageBtnClick.renderer.enabled=false;
		RemoveObjectsForScreenshot();
		Application.CaptureScreenshot("picture.png");
		
		yield return new WaitForSeconds(1f);
		
		// Builds an Android ACTION_SEND intent that carries the PNG's file URI as EXTRA_STREAM
		// with type image/png, then starts it from Unity's current activity.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<AndroidJavaObject>("ACTION_SEND"));
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://"+  Application.persistentDataPath + "/picture.png");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<AndroidJavaObject>("EXTRA_STREAM"), uriObject);
		intentObject.Call<AndroidJavaObject>("setType", "image/png");
		
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
		
		// Runs as soon as startActivity returns, not when the user has finished sharing.
		RestoreObjectsAfterScreenshot();
	}
	
	IEnumerator ShowHelpPanelWithEffect()
	{
		Debug.Log("ShowHelpPanelWithEffect()");
		SoundClick.audio.Play();
		HelpBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		HelpBtnClick.renderer.enabled=false;
		SetHelpPanelVisibility(true);
	}
	
	IEnumerator CloseUnlockPanelWithEffect()
	{
		Debug.Log("CloseUnlockPanelWithEffect()");
		SoundClick.audio.Play();
		UnlockPanelCancelBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		UnlockPanelCancelBtnClick.renderer.enabled=false;
		SetUnlockPanelVisibility(false);
	}
	
	IEnumerator CloseHelpPanelWithEffect()
	{
		Debug.Log("CloseHelpPanelWithEffect()");
		SoundClick.audio.Play();
		HelpPanelCloseBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		HelpPanelCloseBtnClick.renderer.enabled=false;
		SetHelpPanelVisibility(false);
	}
	
	IEnumerator CloseScreenSavedPanelWithEffect()
	{
		Debug.Log("CloseScreenSavedPanelWithEffect()");
		SoundClick.audio.Play();
		SavedPanelCloseBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		SavedPanelCloseBtnClick.renderer.enabled=false;
		SetScreenSavedPanelVisibility(false);
	}
	
	/// <summary>
	/// Points the unlock panel at the banner and shows its cost from LockedItemsManager; for
	/// example, a cost of 50 shows "Remove ads: 50 coins".
	/// </summary>
	void ProposeRemoveBanner()
	{
		UnlockingItem = "BottomBanner";
		CurrentType = "Ad";
		
		SetUnlockPanelVisibility(true);
		int price = LockedItemsManager.GetItem("Ad", "BottomBanner").Cost;
		UnlockItemsNeededText.text = "Remove ads: "+price+" coins";
	}
	
	IEnumerator RemoveAdBannerWithEffect()
	{
		Debug.Log("RemoveAdBannerWithEffect()");
		SoundClick.audio.Play();
		RemoveAdBtnClick.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.12f);
		
		RemoveAdBtnClick.renderer.enabled=false;
		ProposeRemoveBanner();
	}
	
	/// <summary>
	/// Three off-on cycles of 0.15 s each, 0.9 s in all, ending with the icon visible.
	/// </summary>
	IEnumerator BlinkCoin()
	{
		Debug.Log("ShowNotEnoughCoinsWithEffect()");
		CoinIcon.renderer.enabled=false;
		
		yield return new WaitForSeconds(0.15f);
		CoinIcon.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.15f);
		CoinIcon.renderer.enabled=false;
		
		yield return new WaitForSeconds(0.15f);
		CoinIcon.renderer.enabled=true;
		
		yield return new WaitForSeconds(0.15f);
		CoinIcon.renderer.enabled=false;
		
		yield return new WaitForSeconds(0.15f);
		CoinIcon.renderer.enabled=true;
	}
	
	/// <summary>
	/// Only sets the flag; the blink starts on the next Update of an Objects instance.
	/// </summary>
	public static void ShowNotEnoughMoney()
	{
		CoinNeedsBlink = true;
	}
	
	/// <summary>
	/// Ignores every type except "Ad" and stores the name for Update to handle on the next frame.
	/// </summary>
	public static void ItemUnlockedSuccessfully(string type, string name)
	{
		if (!type.Equals("Ad")) {
			return;
		}
		
		JustUnlockedName = name;
		Debug.Log("ItemUnlockedSuccessfully(): "+JustUnlockedName);
	}

	
	public static void ShowFinalButtons()
	{
		MainBackBtn.SetActive(true);
		MainSaveImageBtn.SetActive(true);
		MainShareImageBtn.SetActive(true);
	}
	
	// this is the main event handler for all the interactive objects in the scene
	void OnMouseDown()
	{
		Debug.Log("Objects OnMouseDown - Action type "+ActionType);
		
		// Checked first, so no action, even a panel closer, runs during a save or share.
		if (ScreenIsSaving)
			return;
		
		// Actions 3, 4, 5, 8, 9 and 999 run even while a panel is open; every other action is
		// dropped when any of the four panel flags is set.
		if (ActionType!=3 && ActionType!=4 && ActionType!=5 && ActionType!=8 && ActionType!=9 && ActionType!=999) {
			if (UnlockPanelVisible || HelpPanelVisible || QuitPanelVisible || ScreenSavedPanelVisible) {
				return;
			}
		}
		
		// An ActionType value with no case does nothing.
		switch (ActionType)
		{				
		case 0:					
			ToggleBackgroundMusic();			
			break;
		case 1:
			StartCoroutine(CancelWithEffect());
			break;
		case 2:
			StartCoroutine(ScreenShot());
			break;
		case 3:
			StartCoroutine(CloseUnlockPanelWithEffect());
			break;
		case 4:
			StartCoroutine(ShowHelpPanelWithEffect());
			break;
		case 5:
			StartCoroutine(CloseHelpPanelWithEffect());
			break;
		case 6:
			StartCoroutine(RemoveAdBannerWithEffect());
			break;
		case 7:
			StartCoroutine(Share());
			break;
		case 8:
			// Closes the quit panel at once, without the click sound or pressed overlay the other
			// closers use.
			SetQuitPanelVisibility(false);
			break;
		case 9:
			StartCoroutine(CloseScreenSavedPanelWithEffect());
			break;
		case 999:
			Application.Quit();
			break;
		}
	}
	
}
