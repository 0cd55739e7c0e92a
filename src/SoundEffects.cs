/*
 * Keeps background music going across scene loads. The first Start finds the music and button
 * objects, marks PerpetualObject and both melody objects DontDestroyOnLoad, and starts the loop
 * track. MusicOn is shared with Objects, which flips it and calls SetMusicEnabled.
 */
using UnityEngine;

public class SoundEffects : MonoBehaviour {
	
	public static GameObject SoundClick;	
	
	public static bool MusicOn = true;
	
	public static GameObject SoundOnBtn;
	public static GameObject SoundOffBtn;

	public static GameObject BackgroundMelodyIntro;
	public static GameObject BackgroundMelodyLoop;

	public static GameObject PerpetualObject;
	
	public int ActionType = 0;

	void Start () {
		
		// The melody objects survive scene loads, so this guard stays false after the first scene
		// and the setup runs only once.
		if (BackgroundMelodyIntro == null)
		{			
			PerpetualObject = GameObject.Find("PerpetualObject");
			
			SoundClick = GameObject.Find("SoundClick");
			
			SoundOnBtn = GameObject.Find("SoundOnBtn");
			SoundOffBtn = GameObject.Find("SoundOffBtn");

			BackgroundMelodyIntro = GameObject.Find("BackgroundMelodyIntro");
			BackgroundMelodyLoop = GameObject.Find("BackgroundMelodyLoop");
			
			DontDestroyOnLoad(PerpetualObject);
			
			DontDestroyOnLoad(BackgroundMelodyIntro);
			DontDestroyOnLoad(BackgroundMelodyLoop);
			
			StartMusic();
		}
	}
	
	public static void ToggleBackgroundMusic()
	{
		MusicOn = !MusicOn;
		
		SoundOnBtn.SetActive(MusicOn);
		SoundOffBtn.SetActive(!MusicOn);
		
		SetMusicEnabled(MusicOn);
	}
	
	public static void SetMusicEnabled(bool on)
	{
		// Mute is changed only on tracks that are playing right now; a track that starts later
		// keeps its old mute setting.
		if (BackgroundMelodyIntro.audio.isPlaying) {
			BackgroundMelodyIntro.audio.mute=!on;
		}
		
		if (BackgroundMelodyLoop.audio.isPlaying) {
			BackgroundMelodyLoop.audio.mute=!on;
		}
	}
	
	public static void StartMusic()
	{		
		BackgroundMelodyLoop.audio.Play();
	}
	
	void OnMouseDown()
	{
		switch (ActionType)
		{				
		case 0:					
			ToggleBackgroundMusic();			
			break;
		}
	}
	
}
