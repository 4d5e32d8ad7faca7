/*
 * Runs the main menu through Unity's immediate-mode GUI. Start lays out each button as
 * screen-relative rectangles and normalizes the stored sound and music preferences. Update handles
 * the Escape key and the play-button pulse timer. OnGUI redraws the active screen on every GUI
 * event. The flags isQuit, help_window, setting, loadingbar and showLoadingBg choose what OnGUI
 * draws, and the button handlers flip them. Preferences live in PlayerPrefs as the strings "True"
 * and "False" and are read back each frame, so the settings buttons and the listener volume follow
 * the stored value.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour 
{
		public GUISkin mySkin;
		/// <summary>
		/// While true, OnGUI draws the quit confirmation instead of the menu, help, settings and
		/// loading screens; the progress bar is still drawn if a load is running.
		/// </summary>
		private bool isQuit= false;
		private bool help_window =false;
		public Texture helpScreen;
		public Texture bg_wall;

		public Texture title;

		/// <summary>
		/// Each small/big pair describes one button: the small rect is its resting size and the
		/// area tested for hover, and the big rect is the enlarged size drawn while hovered.
		/// </summary>
		Rect smallplayRect;
		Rect bigplayRect;
		Rect smallhelpRect;
		Rect bighelpRect;
		Rect smallmoregameRect;
		Rect bigmoregameRect;
		Rect smallshareRect;
		Rect bigshareRect;
		Rect smallyesRect;
		Rect bigyesRect;
		Rect smallnoRect;
		Rect bignoRect;
		Rect yesRect;
		Rect noRect;

		Rect smallsettingrect;
		Rect bigsettingrect;
		private float myTimer;
		private bool playFollowsHover= false; 
	
		private bool loadingbar = false;
		private bool setting = false;
		public Texture2D emptyProgressBar; 
		public Texture2D fullProgressBar;
		public Texture2D loadingtext;

		/// <summary>
		/// Stays null until a level load starts; once set, OnGUI draws the loading text and
		/// progress bar from its progress value on every call.
		/// </summary>
		private AsyncOperation async;

		private string levelName = "Level1";


		Rect smallsoundOnRect;
		Rect bigsoundOnRect;

		Rect smallsoundOffRect;
		Rect bigsoundOffRect;

		Rect smallmusicOnRect;
		Rect bigmusicOnRect;

		Rect smallmusicOffRect;
		Rect bigmusicOffRect;

		Rect soundon;
		Rect musicon;

		Rect soundoff;
		Rect musicoff;

		public Texture simplebg;
		public Texture settingbg;
		public Texture quittex;
		public bool showLoadingBg = false;

		Vector3 temp;

		public GameObject tit;

		// Use this for initialization
		void Start () 
		{
				loadingbar = false;
				setting = false;
		
				showLoadingBg = false;
		
				// Positions and sizes are fractions of the screen, and heights are screen width
				// times a fixed ratio, so buttons keep their shape at any resolution; at 1280
				// pixels wide the small play button is 268.8 by about 92.75 pixels.
				smallplayRect = new Rect (Screen.width*0.7f, Screen.height *0.7f, Screen.width*0.21f, Screen.width*108f/313f*0.21f);                
				bigplayRect = new Rect (Screen.width*0.69f, Screen.height *0.69f, Screen.width*0.23f, Screen.width*108f/313f*0.23f);
								
				smallhelpRect = new Rect (Screen.width*0.03f, Screen.height*0.2f, Screen.width*0.31f, Screen.width*97f/442f *0.31f);
				bighelpRect = new Rect (Screen.width*0.03f, Screen.height*0.19f, Screen.width *0.32f, Screen.width*97f/442f*0.32f);

				smallsettingrect = new Rect (Screen.width * 0.03f, Screen.height * 0.32f, Screen.width * 0.31f, Screen.width*97f/442f  *0.31f);
				bigsettingrect = new Rect (Screen.width*0.03f, Screen.height*0.31f, Screen.width*0.32f, Screen.width*97f/442f*0.32f);

	

				smallmoregameRect = new Rect (Screen.width * 0.03f, Screen.height*0.46f, Screen.width*0.31f, Screen.width*97f/442f*0.31f);
				bigmoregameRect = new Rect (Screen.width*0.03f, Screen.height * 0.45f, Screen.width*0.32f, Screen.width*97f/442f*0.32f);

				smallshareRect = new Rect (Screen.width * 0.03f, Screen.height*0.6f, Screen.width*0.31f, Screen.width*97f/442f*0.31f);
				bigshareRect = new Rect (Screen.width*0.03f, Screen.height * 0.59f, Screen.width*0.32f, Screen.width*97f/442f*0.32f);

				// The on and off buttons of a setting share one rectangle, because OnGUI draws
				// only the one that matches the stored preference.
				smallsoundOnRect = new Rect(Screen.width*0.33f, Screen.height*0.54f, Screen.width*0.18f, Screen.width*0.07f*94f/83f);
		
				smallsoundOffRect = new Rect(Screen.width*0.33f, Screen.height*0.54f, Screen.width*0.18f, Screen.width*0.07f*94f/83f);
		
				smallmusicOnRect = new Rect(Screen.width*0.7f, Screen.height*0.54f, Screen.width*0.18f, Screen.width*0.07f*94f/83f);

				smallmusicOffRect = new Rect(Screen.width*0.7f, Screen.height*0.54f, Screen.width*0.18f, Screen.width*0.07f*94f/83f);

				// No sits on the left and Yes on the right of the quit dialog; their big versions
				// shift half a percent up and left and grow slightly.
				smallyesRect = new Rect (Screen.width*0.52f, Screen.height*0.48f, Screen.width*0.3f, Screen.width*61f/273f *0.48f);
				bigyesRect = new Rect (Screen.width * 0.515f, Screen.height * 0.475f, Screen.width * 0.33f,  Screen.width * 61f / 273f * 0.50f);

				smallnoRect = new Rect (Screen.width * 0.2f, Screen.height*0.48f, Screen.width*0.3f, Screen.width*61f/273f * 0.48f);
				bignoRect = new Rect (Screen.width*0.195f, Screen.height * 0.475f, Screen.width*0.33f, Screen.width*61f/273f*0.50f);

				// Scaled time must run for the play-button timer and for the Invoke delays in
				// reset and reset1 to advance.
				Time.timeScale = 1;
				isQuit = false;
				help_window = false;
				playFollowsHover = false;
				// Starting at 2 with a 1.5 threshold, the first pulse flip comes about half a
				// second after the menu opens.
				myTimer =2;

				levelName = "Level1";
				 
				// Only the exact string "False" is kept; any other stored value, including an
				// unset key, becomes "True", so sound and music default to on.
				if(PlayerPrefs.GetString("SoundOn")=="False"){
						PlayerPrefs.SetString("SoundOn", "False");
						PlayerPrefs.Save();
				}else{
						PlayerPrefs.SetString("SoundOn", "True");
						PlayerPrefs.Save();
				}

				if(PlayerPrefs.GetString("MusicOn")=="False"){
						PlayerPrefs.SetString("MusicOn", "False");
						PlayerPrefs.Save();
						
				}else{
						PlayerPrefs.SetString("MusicOn", "True");
						PlayerPrefs.Save();
				}	

				if(PlayerPrefs.GetString("MusicOn") == "True"){
						audio.Play();
				}

				if(PlayerPrefs.GetString("MusicOn") == "False"){
						audio.Stop();
				}
	}

	// Update 
	void Update ()
	{
		// AudioListener.volume is the global volume, so turning music off silences every sound
		// heard in the scene, not only this menu's music.
		if(PlayerPrefs.GetString("MusicOn") == "True"){
			AudioListener.volume = 1;
		}
		if(PlayerPrefs.GetString("MusicOn") == "False"){
			AudioListener.volume = 0;
		}
		
				// Escape backs out one level at a time: it closes help first, then settings, and
				// only from the plain menu does it toggle the quit dialog open or shut.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
			
						if(help_window){
								help_window = false;
						}else if(setting){
								setting = false;
						}
						else{
								isQuit = !isQuit;
						}
				}

				// Timer cycle: once myTimer drops below 1.5, reset1 clears playFollowsHover and schedules
				// reset; half a second later reset sets it again and puts the timer back to 2, so the
				// play button alternates between its big and hover sizes.
				myTimer -= Time.deltaTime;
				if(myTimer< 1.5f){
						Invoke("reset1", 0.0f);
				}

				if(loadingbar == true){
						LoadALevel(levelName);
				}

	}

	void reset(){
		playFollowsHover = true;
		myTimer =2;
	}
	void reset1(){
		playFollowsHover = false;
		Invoke("reset", 0.5f);
	}

	void OnGUI ()  
	{

		// Buttons index mySkin.customStyles up to 12, so the skin needs at least 13 custom styles
		// or drawing throws.
		GUI.skin = mySkin;

		Rect playRect = smallplayRect;
		// Hover is tested against the small rect even when the big one is drawn, so the hit area
		// does not grow with the button.
		if(smallplayRect.Contains(Event.current.mousePosition))
		{
			playRect = bigplayRect;   
		}

		Rect helpRect = smallhelpRect;
		if(smallhelpRect.Contains(Event.current.mousePosition)){
			helpRect = bighelpRect;
		}

		Rect moregameRect = smallmoregameRect;
		if(smallmoregameRect.Contains(Event.current.mousePosition))
		{
			moregameRect = bigmoregameRect;
		}
		
		Rect shareRect = smallshareRect;
		if(smallshareRect.Contains(Event.current.mousePosition))
		{
			shareRect = bigshareRect;
		}

		Rect settingRect = smallsettingrect;
		if(smallsettingrect.Contains(Event.current.mousePosition)){
				settingRect = bigsettingrect;
		}

		yesRect = smallyesRect;
		if(smallyesRect.Contains(Event.current.mousePosition)){
				yesRect = bigyesRect;
		}
		noRect = smallnoRect;
		if(smallnoRect.Contains(Event.current.mousePosition)){
				noRect = bignoRect;
		}

		soundon = smallsoundOnRect;
		if(smallsoundOnRect.Contains(Event.current.mousePosition)){
				soundon = bigsoundOnRect;
		}

		soundoff = smallsoundOffRect;
		if(smallsoundOffRect.Contains(Event.current.mousePosition)){
				soundoff = bigsoundOffRect;
		}

		musicon = smallmusicOnRect;
		if(smallmusicOnRect.Contains(Event.current.mousePosition)){
				musicon = bigmusicOnRect;
		}

		musicoff = smallmusicOffRect;
		if(smallmusicOffRect.Contains(Event.current.mousePosition)){
				musicoff = bigmusicOffRect;
		}

		if(!setting && !isQuit){
		      GUI.DrawTexture(new Rect(Screen.width*0.45f,Screen.height*0.07f, Screen.width*0.45f, Screen.width*222f/416f*0.42f), title);
		}

		// Once async is set, the bar is drawn above whichever screen is active; the filled part
		// scales with progress, so at 1280 pixels wide and progress 0.5 it fills 160 of 320
		// pixels.
		if(async!= null){
			GUI.DrawTexture(new Rect(Screen.width - Screen.width*0.65f, Screen.height*0.7f, Screen.width*0.15f, Screen.width*65f/394f*0.15f),loadingtext);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width*0.45f, Screen.height*0.7f, Screen.width*0.25f, Screen.width*72f/853f*0.25f),emptyProgressBar);
			GUI.DrawTexture(new Rect(Screen.width - Screen.width*0.445f, Screen.height*0.705f, Screen.width * 0.25f * async.progress, Screen.width*51f/828f*0.24f),fullProgressBar);	
		}
	
		if (isQuit)
		{

				GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), simplebg);
				GUI.DrawTexture(new Rect(Screen.width*0.43f, Screen.height*0.08f, Screen.width*0.5f, Screen.width*69f/335f*0.3f), quittex);
				if (GUI.Button (yesRect, string.Empty, mySkin.customStyles[10])) 
				{
						Application.Quit ();	
				}
		
				if (GUI.Button (noRect, string.Empty,  mySkin.customStyles[11])) 
				{
						isQuit = false;
				}
		}else{
		
			// Menu buttons and the help overlay are drawn only when neither the settings panel nor
			// the loading background is up.
			if(!setting && !showLoadingBg){

				if(!help_window){
					// While playFollowsHover is set the button follows hover sizing; otherwise it is
					// drawn at its big size, which gives the pulsing effect.
					if (playFollowsHover == true && loadingbar == false) 
					{
						// Clicking starts the asynchronous load and sets loadingbar, which fails
						// both play-button conditions, so the button disappears and cannot start a
						// second load.
						if (GUI.Button (playRect, string.Empty,  mySkin.customStyles[0])) 
						{
								setting = false;
								loadingbar = true;
								async = Application.LoadLevelAsync (levelName);
						}
					} else if (playFollowsHover == false && loadingbar == false) {
						if (GUI.Button (bigplayRect, string.Empty,  mySkin.customStyles[0])) 
						{
								setting = false;
								loadingbar = true;
								async = Application.LoadLevelAsync (levelName);
						}
					}
		
					if (GUI.Button (helpRect, string.Empty,  mySkin.customStyles[7])) 
					{
							help_window = true;
							setting =false;
					}

					if(GUI.Button (settingRect, string.Empty,  mySkin.customStyles[9])) {
							setting = true ;
					}

					if( GUI.Button (moregameRect, string.Empty,  mySkin.customStyles[5])) 
					{
							// Both link buttons pass a fixed address to Application.OpenURL, which
							// opens it outside the game.
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
					}

					if( GUI.Button (shareRect, string.Empty,  mySkin.customStyles[6])) 
					{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commando.shooting");
					}
				}
		
				if(help_window == true){	
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), helpScreen);
						// A full-screen button over the help image lets any click or tap close
						// help.
						if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty,  mySkin.customStyles[8])){
								help_window = false;
						}
				}
			}

	
			if (setting == true) {


					GUI.DrawTexture(new Rect (Screen.width*0.15f, Screen.height * 0.25f, Screen.width * 0.79f, Screen.height*0.6f), settingbg);
					// The drawn button matches the stored value; a click writes the opposite value
					// and saves it, so the other button appears on the next GUI event.
					if (PlayerPrefs.GetString ("SoundOn") == "True") 
					{
							if (GUI.Button (smallsoundOnRect, string.Empty,  mySkin.customStyles[1])) 
							{
									PlayerPrefs.SetString ("SoundOn", "False");
									PlayerPrefs.Save ();
							}
					}else {
							if (GUI.Button (smallsoundOffRect, string.Empty,  mySkin.customStyles[2])) {
									PlayerPrefs.SetString ("SoundOn", "True");
									PlayerPrefs.Save ();
							}
					}
				
					if (PlayerPrefs.GetString ("MusicOn") == "True") 
					{
							// Music buttons also stop or start the menu's AudioSource at once,
							// while Update separately sets the listener volume from the same
							// preference.
							if (GUI.Button (smallmusicOnRect, string.Empty,  mySkin.customStyles[3])) 
							{
									audio.Stop ();
									PlayerPrefs.SetString ("MusicOn", "False");
									PlayerPrefs.Save ();
							}

					} else {
							if (GUI.Button (smallmusicOffRect, string.Empty,  mySkin.customStyles[4])) {
									audio.Play ();
									PlayerPrefs.SetString ("MusicOn", "True");
									PlayerPrefs.Save ();
							}
					}

					if (GUI.Button (new Rect (Screen.width * 0.56f, Screen.height * 0.65f, Screen.width * 0.06f, Screen.width*0.05f), string.Empty,  mySkin.customStyles[12])) 
					{
							setting = false;
					}
		
			}

			// When showLoadingBg is true, the wall and loading text cover the screen and
			// Application.LoadLevel loads the level synchronously, replacing this scene.
			if(showLoadingBg == true){
					GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bg_wall);
					GUI.DrawTexture(new Rect(Screen.width*0.7f, Screen.height*0.7f, Screen.width*0.16f, Screen.width*65f/394f*0.16f),loadingtext);
					Application.LoadLevel(levelName);
		
			}
		}
	}

				
		/// <summary>
		/// Coroutine that starts an asynchronous load of the given level, stores it in async, and
		/// yields until the load finishes.
		/// </summary>
		IEnumerator LoadALevel(string  levelName){
				async = Application.LoadLevelAsync(levelName);

				yield return async;		
		}

		/// <summary>
		/// Shows the platform's large busy indicator through Handheld, using the Android indicator
		/// style type.
		/// </summary>
		void Load()
		{
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
		}
}
