/*
 * Drives one level's HUD and game state through static flags that other scripts read and set.
 * Start resets those flags, builds screen-scaled button rectangles, and loads cash and the sound
 * setting from PlayerPrefs. Update turns touches on the fire area into firebutton.checkhit calls,
 * eases the camera's field of view toward the zoom mode the flags select, and handles the Escape
 * and Space keys. OnGUI draws the HUD during active play, then the pause, mission-failed or
 * mission-complete screens. An interstitial ad is shown at most once per level, guarded by showad.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// These are static, so other scripts read and set them directly, and Start resets them each
    /// time the level loads.
    /// </summary>
    public static  bool isPause, isGameOver, showgrenadetext;
    bool showsnipertexture;
	public GUISkin guiSkin;
    public Texture texBG;
    public Texture pausetex, missionFailedtex, missionCompletetex, FireTexture, gunhitTexture, cashTexture, bulletsTexture, grenadeicon;
    /// <summary>
    /// Each button has a small and a big rect, and OnGUI swaps in the big one while the mouse is
    /// over the small one, so the button enlarges on hover.
    /// </summary>
    Rect smallpauseRect, bigpauseRect, smallrestartRect, bigrestartRect, smallresumeRect, bigresumeRect, smallmenuRect, bigmenuRect;
    Rect pauserect, restartRect, resumeRect, menuRect, gameoverrestartRect, gameovermenuRect, smallgameovermenu, biggameovermenu, smallgameoverrestart, biggameoverrestart;
    
    public Texture crosshair;

    public static int cash, leftgrenades;
    /// <summary>
    /// INITIAL_HEALTH is the reference for the bar's full width. MAX_HEALTH is set to it in Start,
    /// and once it changes, OnGUI copies it into currentHealth.
    /// </summary>
    int INITIAL_HEALTH = 1000;
    public static float currentHealth = 1000f;
    public static float MAX_HEALTH;
    int btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight;
    public Texture clockBG, clockFG;
    float newBarWidth;
    
	public Texture SniperbtnTexture;
	public static bool showSniper;
    bool sniperallowed = true;
	Rect zoomRect;
	Rect firerect;
	Rect rectgunhit;
	public static int TotalNumberofgrenades;
    bool istexSnipper = true;
	
	public GameObject  player;
	public static bool missionCleared, customZoom;
	/// <summary>
	/// checkhitZoom and istexSnipper are one-shot flags: a touch on the zoom button clears them,
	/// and OnGUI acts on them once and sets them back.
	/// </summary>
	public static bool checkhitZoom = true;
	public static bool zoom = true;
	public static bool zoomOut;
	firebutton firebtn;
	static public string grenadetext =string.Empty;
	bool isSnipper = false;
	public static bool zooming;
	/// <summary>
	/// showad stays true until the first interstitial is shown. The two end-screen flags limit each
	/// end screen to one ad attempt.
	/// </summary>
	bool showad = true;
	bool showgameoverad = false, showlevelcompletead = false;
	// Use this for initialization
	void Start () {
		// Starts the ad SDK and fetches an interstitial so one is ready when the game pauses or
		// ends.
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.fetch("default");
		
		// Time.timeScale and static flags keep their values across scene loads, so each one is
		// reset here.
		Time.timeScale = 1;
		isPause = false;
		isGameOver = false;
		missionCleared = false;
		showgrenadetext = false;
		showad = true;
        showgameoverad = false;
        showlevelcompletead = false;
        zoomOut = false;
		
        cash = PlayerPrefs.GetInt("cash");
		showSniper = false;
		showsnipertexture = false;
		zoom = false;
		customZoom = false;
		checkhitZoom =true;
		zooming = false;
		sniperallowed = true;
		grenadetext = string.Empty;
		TotalNumberofgrenades = 0;
		leftgrenades = 0;
		isSnipper = false;
		
		// Requires a GameObject named firetask with a firebutton component. If it is missing, Find
		// returns null and this line throws.
		firebtn=GameObject.Find("firetask").GetComponent<firebutton>();
		// Heights come from the width times the texture's aspect ratio, so buttons keep their
		// shape. On a 1280-wide screen the pause button is 76.8 by about 66.3.
		smallpauseRect = new Rect(Screen.width*0.002f, Screen.height*0.01f, Screen.width * 0.06f, Screen.width * 0.06f*57f/66f);
        bigpauseRect = new Rect(Screen.width*0.005f, Screen.height*0.005f, Screen.width*0.06f, Screen.width * 0.06f * 57f / 66f);
		
        // Each big variant sits 0.005 of the screen further left and up and is wider, so the
        // enlarged button grows around the same spot.
        smallrestartRect = new Rect(Screen.width * 0.52f, Screen.height * 0.46f, Screen.width * 0.3f, Screen.width * 0.48f * 61f / 273f);
        bigrestartRect = new Rect(Screen.width * 0.515f, Screen.height * 0.455f, Screen.width * 0.32f, Screen.width * 0.5f * 61f / 273f);
		
        smallmenuRect = new Rect(Screen.width * 0.29f, Screen.height * 0.68f, Screen.width * 0.3f, Screen.width * 0.48f * 61f / 273f);
        bigmenuRect = new Rect(Screen.width * 0.285f, Screen.height * 0.675f, Screen.width * 0.33f, Screen.width * 0.5f * 61f / 273f);
        
        smallresumeRect = new Rect(Screen.width*0.2f, Screen.height*0.28f, Screen.width * 0.3f, Screen.width * 0.48f * 61f / 273f);
        bigresumeRect = new Rect(Screen.width*0.195f, Screen.height*0.275f, Screen.width * 0.33f, Screen.width * 0.5f * 61f / 273f);
		
        smallgameovermenu = new Rect(Screen.width * 0.52f, Screen.height * 0.48f, Screen.width * 0.3f, Screen.width * 0.48f * 61f / 273f);
        biggameovermenu = new Rect(Screen.width * 0.515f, Screen.height * 0.475f, Screen.width * 0.33f, Screen.width * 0.5f * 61f / 273f);

        smallgameoverrestart = new Rect(Screen.width * 0.2f, Screen.height * 0.48f, Screen.width * 0.3f, Screen.width * 0.48f * 61f / 273f);
        biggameoverrestart = new Rect(Screen.width * 0.195f, Screen.height * 0.475f, Screen.width * 0.33f, Screen.width * 0.5f * 61f / 273f);
			
        
		// The health bar is placed and sized from screen height only. For example, a height of 720
		// gives width 240, height 30, x 432 and y 19.
		btnHealthWidth = (int)(Screen.height*0.3345f);
        btnHealthHeight = (int)(Screen.height*0.043f);
		btnHealthX = (int)(Screen.height*0.600f);
        btnHealthY = (int)(Screen.height*0.027f);
 
        MAX_HEALTH = INITIAL_HEALTH;
        currentHealth = 500;
        // Styles 4 to 7 are the ammo, cash, grenade count and grenade message labels drawn in
        // OnGUI. Their font size follows the screen width.
        guiSkin.customStyles[4].fontSize = (int)(Screen.width * 0.02f);
        guiSkin.customStyles[5].fontSize = (int)(Screen.width * 0.02f);
		guiSkin.customStyles[6].fontSize = (int)(Screen.width * 0.021f);
		guiSkin.customStyles[7].fontSize = (int)(Screen.width * 0.04f);
		zoomRect =  new Rect(Screen.width * 0.85f, Screen.height*0.400f, Screen.width * 0.15f, Screen.width *0.15f);
		
		// Any stored value other than "False" enables sound and saves "True", which the resume
		// code checks before restoring volume.
		if(PlayerPrefs.GetString("SoundOn")=="False"){
			AudioListener.volume=0;
		}
		else{
			PlayerPrefs.SetString("SoundOn","True");
			AudioListener.volume=1;
		}
	}
	
	// Update is called once per frame
	void Update () {
	// Fire touches count only while the fire button is shown and play is active: not paused, not
	// over, not cleared, and health above zero.
	if(firebutton.showFirebutton && !isPause && !isGameOver && !missionCleared && currentHealth >0){
	  for(int tapCnt =0; tapCnt<Input.touchCount; tapCnt++){
		if(Input.touchCount>0){
			Touch myTouch = Input.GetTouch(tapCnt);
			// firerect is assigned in OnGUI, so until the fire button has been drawn once it is
			// zero-sized and no touch fires.
			if(myTouch.phase == TouchPhase.Began){
				if(firerect.Contains(myTouch.position)){
					firebtn.checkhit();
				}
			}
		}
		if(Input.touchCount>0){
			Touch myTouch = Input.GetTouch(tapCnt);
			if(myTouch.phase == TouchPhase.Stationary){
				if(firerect.Contains(myTouch.position)){
					// Holding a touch repeats fire at most once every 0.3 seconds after
					// firebutton.lastFireTime; continue only skips this touch, so zoom and keys still run.
					if ((firebutton.lastFireTime + 0.3f) > Time.time){
						continue;
					}
					firebtn.checkhit();
				}
			}
		}
	  }
	}
	
		// Each frame the field of view moves a share of the way toward its target: 9 for the
		// scope, 60 normally, 35 for customZoom and 90 for the death zoom-out. At 60 fps,
		// deltaTime*4 is about 0.067, so the first scoped frame goes from 60 to about 56.6.
		// zoomOut overrides the others because every other branch requires it to be false.
		if(zooming && !zoomOut){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 9f, Time.deltaTime * 4);
			// Look sensitivity is halved while scoped and restored at the normal view. customZoom
			// leaves it unchanged.
			rotationlimit.sensitivityX = 0.5f;
			rotationlimit.sensitivityY = 0.5f;
		}
		else if(!zooming && !customZoom && !zoomOut)
		{
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 60f, Time.deltaTime * 4);
			rotationlimit.sensitivityX = 1f;
			rotationlimit.sensitivityY = 1f;
		}
		if(customZoom && !zooming && !zoomOut){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 35f, Time.deltaTime * 4);
		}
		if(zoomOut){
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 90f, Time.deltaTime * 4);
		}
		// Escape toggles isPause. Time, look and audio freeze only while the level is not over or
		// cleared. Unpausing restores them only if health is also above zero, and volume returns
		// only when sound is on.
		if(Input.GetKeyDown(KeyCode.Escape)){
			isPause = ! isPause;
			if (isPause && !isGameOver && !missionCleared){
				Time.timeScale = 0;
				rotationlimit.paused = true;
				AudioListener.volume = 0;
				  // The interstitial appears on the first pause only, because showad then stays
				  // false for the rest of the level.
				  if(showad == true)
				  {
					HZInterstitialAd.show(string.Empty);
					showad =false;
					print(showad);
				  }
            }
			else if (!isGameOver && !missionCleared && currentHealth >0){
				Time.timeScale = 1;
				rotationlimit.paused = false;
				if(PlayerPrefs.GetString("SoundOn")=="True"){
		
					AudioListener.volume=1;
				}
			}
		}
		
		// Space toggles scope zoom, the keyboard counterpart of the on-screen zoom button.
		if(Input.GetKeyDown(KeyCode.Space) && !zooming ){
			
			zooming = true;
		}
		else if(zooming && Input.GetKeyDown(KeyCode.Space))
		{
			zooming = false;
			
		}
	}
	/// <summary>
	/// Invoked 0.5 seconds after a zoom toggle in OnGUI to lift the lockout. It also clears zoom.
	/// </summary>
	void SniperAllowed(){
		zoom=false;
		sniperallowed = true;
	}
	void OnGUI() {
        
		// Unity calls OnGUI several times per frame, once per layout, repaint and input event.
		// State changes and Invoke calls below can therefore repeat within a single frame.
		pauserect = smallpauseRect;
		if (smallpauseRect.Contains(Event.current.mousePosition)){               
			pauserect = bigpauseRect;
			  
		}
		
        restartRect = smallrestartRect;
        if (smallrestartRect.Contains(Event.current.mousePosition)){
			
            restartRect = bigrestartRect;
		}
        
        resumeRect = smallresumeRect;
        if (smallresumeRect.Contains(Event.current.mousePosition)) {
            resumeRect = bigresumeRect;
        }
        
        menuRect = smallmenuRect;
        if (smallmenuRect.Contains(Event.current.mousePosition)) {
            menuRect = bigmenuRect;
        }
		
		gameovermenuRect = smallgameovermenu; 
		if(smallgameovermenu.Contains(Event.current.mousePosition)){
			gameovermenuRect = biggameovermenu;
		}
		
		gameoverrestartRect = smallgameoverrestart; 
		if(smallgameoverrestart.Contains(Event.current.mousePosition)){
			gameoverrestartRect = biggameoverrestart;
		}
		// The HUD and its controls are drawn only during active play. The blocks after this one
		// cover the other states.
		if (!isPause && !isGameOver && !missionCleared && currentHealth >0){
        	//draw pause button.
			if (GUI.Button(pauserect, string.Empty,guiSkin.customStyles[0])){
					Time.timeScale = 0;
					isPause =! isPause;
					rotationlimit.paused = true;
					AudioListener.volume = 0;
				  if(showad == true)
				  {
					HZInterstitialAd.show(string.Empty);
					showad =false;
					print(showad);
				  }
            }
        if(firebutton.showFirebutton){
		GUI.DrawTexture(new Rect(Screen.width * 0.468f, Screen.height*0.487f, Screen.width*0.04f, Screen.width*0.04f*50f/59f),crosshair);
		}
		
		
		GUI.DrawTexture(new Rect(Screen.width * 0.065f, Screen.height * 0.012f, Screen.width * 0.15f, Screen.width * 0.15f*64f/213f),cashTexture);
		GUI.Label(new Rect(Screen.width * 0.160f, Screen.height * 0.030f, Screen.width*0.14f, Screen.height*0.21f), string.Empty+cash,guiSkin.customStyles[5]);
        // While the text is visible, every OnGUI call queues another falsegrenadetext one second
        // ahead. The first one to run hides the text and cancels the rest.
        if(showgrenadetext){
			GUI.Label(new Rect(Screen.width*0.35f, Screen.height*0.200f, Screen.width * 0.2f, Screen.height * 0.27f), string.Empty+grenadetext,guiSkin.customStyles[7]);
			Invoke("falsegrenadetext",1f);
			}
			
			GUI.DrawTexture(new Rect(Screen.width*0.700f,Screen.height*0.01f,Screen.width*0.099f,Screen.width*0.03f*85f/62f),grenadeicon);
			// Remaining and total grenades are drawn as two labels, for example 2/5.
			GUI.Label(new Rect(Screen.width*0.75f, Screen.height*0.03f,Screen.width*0.14f, Screen.height*0.21f), string.Empty+leftgrenades+"/",guiSkin.customStyles[6]);
			GUI.Label(new Rect(Screen.width*0.770f, Screen.height*0.030f,Screen.width*0.14f, Screen.height*0.21f), string.Empty+TotalNumberofgrenades,guiSkin.customStyles[6]);
			// While MAX_HEALTH equals INITIAL_HEALTH, the width comes from MAX_HEALTH, so the fill
			// shows its full 195 pixels for a 240-pixel bar even though Start set currentHealth to
			// 500. Once MAX_HEALTH changes, currentHealth is overwritten with it. For example, 400
			// gives 400/1000*240/1.23, about 78.
			if(MAX_HEALTH == INITIAL_HEALTH){
			
        newBarWidth =  MAX_HEALTH/INITIAL_HEALTH*btnHealthWidth/1.23f;
			}
		else
		{
			currentHealth=MAX_HEALTH;
			newBarWidth =  currentHealth/INITIAL_HEALTH*btnHealthWidth/1.23f;
		}

         	GUI.DrawTexture(new Rect(btnHealthX, btnHealthY, btnHealthWidth, btnHealthHeight),clockBG);
			// The fill is drawn only while MAX_HEALTH is above zero.
			if(MAX_HEALTH>0){
			GUI.DrawTexture(new Rect(Screen.height*0.6418f,btnHealthY+(btnHealthY*0.95f), newBarWidth, btnHealthHeight-(btnHealthHeight*1.3f)),clockFG);
			}
			
			 if(showSniper){
					
					// A touch that begins inside zoomRect clears checkhitZoom, which selects the
					// pressed drawing, and istexSnipper, which drives the toggle below.
					for(int tapCnt =0; tapCnt<Input.touchCount; tapCnt++){
						Touch myTouch = Input.GetTouch(tapCnt);
						if(zoomRect.Contains(myTouch.position) && Input.touchCount>0 && myTouch.phase == TouchPhase.Began){
					checkhitZoom = false;
					istexSnipper=false;
					}
					}
					// A touch that begins on the zoom area toggles the scope, with a 0.5 second lockout
					// set by sniperallowed so repeated OnGUI calls do not flip it back.
					if(!istexSnipper){
					
					istexSnipper = true;
					if(sniperallowed){
					sniperallowed=false;
					Invoke ("SniperAllowed",0.5f);
					isSnipper = !isSnipper;
					zooming = !zooming;
					}
					}
					// A cleared checkhitZoom draws the zoom button shifted and enlarged for this
					// call, then the flag resets.
					if(!checkhitZoom){
						checkhitZoom = true;
				
			GUI.DrawTexture(new Rect(Screen.width*0.85f-(Screen.width*0.01f),Screen.height*0.420f-(Screen.height*0.01f), Screen.width * 0.15f,Screen.width * 0.15f*128f/132f),SniperbtnTexture);}
			else
			{
			GUI.DrawTexture(new Rect(Screen.width*0.85f,Screen.height*0.420f, Screen.width * 0.13f,Screen.width * 0.13f*128f/132f),SniperbtnTexture);}
			}
			
			GUI.DrawTexture(new Rect(Screen.width*0.79f,Screen.height*0.01f, Screen.width*0.19f, Screen.width*0.17f*94f/186f),bulletsTexture);
			GUI.Label(new Rect(Screen.width*0.845f, Screen.height*0.080f, Screen.width*0.14f, Screen.height*0.21f), string.Empty+firebutton.ammo,guiSkin.customStyles[4]);
		  if(firebutton.showFirebutton){
			 // firerect is rebuilt here and read by Update for fire touches, so it tracks the
			 // current screen size only while the fire button is shown.
			 firerect = new Rect(Screen.width*0.820f, Screen.height*0.020f, Screen.width*0.15f, Screen.width *0.15f);
				// When checkhitmul has been cleared elsewhere, the fire image is drawn once in its
				// pressed position and the flag is set back.
				if(!  firebutton.checkhitmul){
					 firebutton.checkhitmul =true;
					GUI.DrawTexture(new Rect(Screen.width-(Screen.width * 0.170f)-(Screen.width*0.01f),Screen.height-(Screen.width*0.170f*180f/185f)-(Screen.height*0.01f),Screen.width*0.170f, Screen.width*0.150f*180f/185f),FireTexture);
				}
				else{
					 GUI.DrawTexture(new Rect(Screen.width-(Screen.width * 0.150f)-(Screen.width*0.015f),Screen.height-(Screen.width*0.150f*180f/185f)-(Screen.height*0.015f),Screen.width*0.170f, Screen.width*0.150f*180f/185f),FireTexture);
				
						}
		  }
	// In the Windows editor, holding Left Control fires with the same 0.3 second spacing as a held
	// touch. The return ends this OnGUI call early, which also skips the gun-hit button, the pause
	// dialog and the end screens for that call.
	if(Application.platform == RuntimePlatform.WindowsEditor && Input.GetKey(KeyCode.LeftControl)){
		if ((firebutton.lastFireTime + 0.3f) > Time.time){
						return;
					}
					firebtn.checkhit();
	}
	
	// Holding F in the editor calls playhitanim on every OnGUI call while the key is down.
	if(Application.platform == RuntimePlatform.WindowsEditor && Input.GetKey(KeyCode.F)){
		
					firebtn.playhitanim();
	}
	
			  // A touch that begins on rectgunhit calls playhitanim and clears gunhitmul, so the
			  // pressed image is drawn just below.
			  if(firebutton.showgunhitbutton){
				rectgunhit = new Rect(Screen.width * 0.85f, Screen.height*0.35f, Screen.width * 0.15f, Screen.width *0.15f);
			for(int tapCntfire =0; tapCntfire<Input.touchCount; tapCntfire++){
				Touch myTouch = Input.GetTouch(tapCntfire);
				if(rectgunhit.Contains(myTouch.position)){
					if(Input.GetTouch(tapCntfire).phase == TouchPhase.Began){
					
					firebtn.playhitanim();
					
					firebutton.gunhitmul = false;
					
					}
					}
					}
		  }
		  if(firebutton.showgunhitbutton)
			{
				if(!firebutton.gunhitmul){
					firebutton.gunhitmul = true;
				GUI.DrawTexture(new Rect(Screen.width*0.85f-(Screen.width*0.01f),Screen.height*0.50f-(Screen.height*0.01f), Screen.width*0.17f,Screen.width * 0.15f*128f/132f),gunhitTexture);}
				
				else
				{
				GUI.DrawTexture(new Rect(Screen.width*0.85f,Screen.height*0.50f, Screen.width*0.16f,Screen.width * 0.13f*128f/132f),gunhitTexture);
				}
			}
		}
		if (isPause && !isGameOver && !missionCleared){
			DrawPauseDialog();
		}
		
		// At zero health the death animation plays and the camera zooms out. hit runs 1.7 seconds
		// later to set isGameOver. Until then, every OnGUI call restarts the Play and queues
		// another Invoke.
		if(currentHealth <=0){
            //player animation
            zoomOut = true;
			player.animation["Dead_2"].layer = 4;
			player.animation.Play("Dead_2",PlayMode.StopAll);
            Invoke("hit",1.7f);
        }
		
		// OnDeath uses GUI calls, so it only works when called from OnGUI, as it is here.
		if (isGameOver && !missionCleared){
			rotationlimit.gameover =true;
			OnDeath();
		}
		// Mission complete mutes audio but leaves timeScale unchanged. Its buttons set timeScale
		// to 1 before loading the menu or reloading this scene.
		if (missionCleared){
				rotationlimit.missionclear = true;
		AudioListener.volume = 0;
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height),texBG);
			GUI.DrawTexture(new Rect(Screen.width*0.43f, Screen.height*0.08f, Screen.width*0.5f, Screen.width*0.3f*69f/335f),missionCompletetex);
		
		if(GUI.Button(gameovermenuRect, string.Empty,guiSkin.customStyles[8])){
				Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}
		
		if(GUI.Button(gameoverrestartRect, string.Empty,guiSkin.customStyles[12])){
				Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		// showlevelcompletead limits this to one attempt per level. The ad still appears only if
		// showad is true, so an earlier pause suppresses it.
		if(!showlevelcompletead){
			  if(showad == true)
				  {
					HZInterstitialAd.show(string.Empty);
					showad =false;
					print(showad);
				  }
			showlevelcompletead =true;
		}
	}
	}
	
	/// <summary>
	/// CancelInvoke drops the extra calls that OnGUI queued while the text was visible.
	/// </summary>
	void falsegrenadetext(){
		showgrenadetext = false;
		CancelInvoke("falsegrenadetext");
	}
		
	/// <summary>
	/// Drawn every OnGUI call while paused. Resume undoes the pause: it restores time, look and, if
	/// sound is on, volume.
	/// </summary>
	void DrawPauseDialog() {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height),texBG);
        GUI.DrawTexture(new Rect(Screen.width*0.43f, Screen.height*0.08f, Screen.width*0.5f, Screen.width*0.3f*69f/335f),pausetex);
        
        if (GUI.Button(resumeRect, string.Empty,guiSkin.customStyles[9])) {
            isPause = false;
			rotationlimit.paused = false;
            Time.timeScale = 1;
			if(PlayerPrefs.GetString("SoundOn")=="True"){
		
					AudioListener.volume=1;
				}
        }
        
        if (GUI.Button(menuRect, string.Empty,guiSkin.customStyles[8])){
				Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}
        
		if (GUI.Button(restartRect, string.Empty,guiSkin.customStyles[10])){
				Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevelName);
		}
        
    }
	
    /// <summary>
    /// Draws the mission-failed screen and freezes time on every call. Its buttons unfreeze time
    /// before loading, and showgameoverad allows only one ad attempt.
    /// </summary>
    public void OnDeath() {
		AudioListener.volume = 0;
            GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height),texBG);
			GUI.DrawTexture(new Rect(Screen.width*0.43f, Screen.height*0.08f, Screen.width*0.5f, Screen.width*0.3f*69f/335f),missionFailedtex);
		Time.timeScale = 0;
		if (GUI.Button(gameoverrestartRect, string.Empty,guiSkin.customStyles[11])){
				Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		if (GUI.Button(gameovermenuRect, string.Empty,guiSkin.customStyles[8])){
				Time.timeScale = 1;
			Application.LoadLevel("MainMenu");
		}
		if(!showgameoverad){
			  if(showad == true)
				  {
					HZInterstitialAd.show(string.Empty);
					showad =false;
					print(showad);
				  }
			showgameoverad =true;
		}
    }
	
	/// <summary>
	/// Invoked after the death animation so the failure screen appears once the animation has had
	/// time to play.
	/// </summary>
	void hit(){
	isGameOver = true;
	}
	
	void deathtrue(){
	}
}
