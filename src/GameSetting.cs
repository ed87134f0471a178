/*
 * Runs the main menu, the settings panel and the cross-promotion ads. Start registers listeners on
 * Controller and calls Init. ShowIcon, ShowBanner and ShowVideo each hide or show their ad
 * depending on whether the gameplay UI is active, and each click opens the store URL. The
 * tap-to-play and challenge buttons set a mode flag, build the level through MakeLevel and fade in
 * a random background from RandomBG. Other scripts reach this component through the static
 * instance and public flags such as flag_NextLevel and isClickNextLevel, which Update or other
 * components read and reset. Music and sound on/off states are kept in PlayerPrefs under "music"
 * and "volume" and applied to MusicAndSoundsController's audio sources.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.IO;
using LormeTix.CrossPromotion;
using UnityEngine.Video;

public class GameSetting : MonoBehaviour {

	public static GameSetting instance=null;
	public static int ID;
	public static int numVideo;

	public static int music;
	public static int volume;
	[HideInInspector] public bool flag_NextLevel;
	[HideInInspector] public bool isClickHint;
	[HideInInspector] public bool isClickRePlay;
	[HideInInspector] public bool isClickTaptoPlay;
	[HideInInspector] public bool isClickChanllenger;

	[HideInInspector] public bool isMoved;
	[HideInInspector] public bool flag_destroyTutorial;
	[HideInInspector] public bool isClickNextLevel;

	public GameObject targetLevel;
	public GameObject taptoplay;
	public GameObject UIGamePlay;
	public GameObject ButtonBackToMenu;

	[SerializeField] private GameObject ButtonSettingSound;
	[SerializeField] private GameObject PanelSetting;
	[SerializeField] private GameObject BG;
	[SerializeField] private GameObject Tutorial;
	[SerializeField] private GameObject BlurObj;
	[SerializeField] private GameObject OnOffMusic;
	[SerializeField] private GameObject OnOffSound;
	[SerializeField] private BoxCollider BoxTapToPlay;
	[SerializeField] private BoxCollider BoxChallenge;
	[SerializeField] private BoxCollider BoxSetting;
	[SerializeField] private BoxCollider BoxExitSetting;

	bool isClickTapPlay;
	UISprite UISpritePannelSetting;
	UILabel TextMusic;
	UILabel TextSound;
	[SerializeField] private GameObject CirSound;
	[SerializeField] private GameObject CirMusic;
	[SerializeField] private UISprite UI2DSprite_CirSound;
	[SerializeField] private UISprite UI2DSprite_CirMusic;
	TweenPosition TwPCirSound;
	TweenPosition TwPCirMusic;
	TweenAlpha TwABlurObj;
	TweenScale TwSPanelSetting;

	float deltaPosYPannelSetting;
	bool firstMakeTutorial=false;

	//Icon cheo
	public GameObject ButtonIcon;
	public Image sprIcon;
	//Banner dung
	public GameObject ButtonBanner;
	public UI2DSprite sprBanner;
	[SerializeField] private BoxCollider BoxBanner;
	//Video
	[SerializeField] private VideoPlayer video; 
	[SerializeField] private GameObject ObjVideo;
	[SerializeField] private GameObject BGphiasau;

	Coroutine coroNextLevel;
	bool isAddBannerListener;

	void Awake() {
		
		// Set in Awake so other components can use GameSetting.instance from their own Start.
		instance=this;
	
	}
	//probiscus icon
    public void ShowIcon()
    {
        Debug.Log("Show Icon");
        Texture2D texture = Controller.instance.GetIcon();
        //Kiem tra xem no co ton tai khong, neu ko co se return
        if (texture == null)
        {
            Debug.Log("No Icon");
            ButtonIcon.SetActive(false);
            return;
        }
        // The sprite covers the whole texture with a centred pivot; the same construction is used
        // for the banner.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        sprIcon.sprite = sprite;
        // The icon is shown only when the controller is active and neither gameplay nor the promo
        // video is on screen.
        if(Controller.instance.isActive && sprIcon.sprite != null && !UIGamePlay.activeInHierarchy && !ObjVideo.activeInHierarchy)
        {
            ButtonIcon.SetActive(true);
            Debug.Log("ON");
        }
        else
        {
            ButtonIcon.SetActive(false);
            Debug.Log("OFF");
        }
    }
    public void _click_Icon()
    {
        Debug.Log("Click Icon");
        string url = Controller.instance.GetStoreURL();
        Application.OpenURL(url);
    }
    //Problicus banner
    public void ShowBanner()
    {
        Debug.Log("Show Banner");
        Texture2D texture = Controller.instance.GetBanner();
        if (texture == null)
        {
            Debug.Log("No Banner");
            ButtonBanner.SetActive(false);
            return;
        }
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        sprBanner.sprite2D = sprite;
        sprBanner.MakePixelPerfect();
        if (sprBanner.sprite2D != null && UIGamePlay.activeInHierarchy)
        {
            // The banner appears only in gameplay, on level 16 or when the level sum is a multiple
            // of 5, e.g. currentLevel 7 plus currentLevelChallenger 3 gives 10, which shows it.
            // This method never deactivates the banner.
            if (MakeLevel.instance.currentLevel == 16 || (MakeLevel.instance.currentLevel + MakeLevel.instance.currentLevelChallenger) % 5 == 0)
            {
                ButtonBanner.SetActive(true);
            }
        }
        // The tap collider is sized to the sprite's pixel size after MakePixelPerfect, with a
        // fixed depth of 100.
        BoxBanner.size = new Vector3(sprBanner.width, sprBanner.height, 100);
    }
    public void _click_Banner()
    {
        // isAddBannerListener keeps the bannerReady listener from being added again on later
        // clicks, so the banner sprite is replaced once per bannerReady event rather than once per
        // click.
        if (!isAddBannerListener) Controller.instance.bannerReady.AddListener(() =>
        {
            Texture2D myTexture = Controller.instance.GetBanner();
            Sprite sprite = Sprite.Create(myTexture, new Rect(new Vector2(0, 0), new Vector2(myTexture.width, myTexture.height)), new Vector2(0.5f, 0.5f));
            sprBanner.sprite2D = sprite;
        });
        isAddBannerListener = true;
        Debug.Log("Click Banner");
        string url = Controller.instance.GetStoreURL();
        Application.OpenURL(url);
    }
    void SetPosAndSize(GameObject Obj, Vector3 trsf, Vector3 size)
    {
        Obj.transform.position = trsf;
        Obj.transform.localScale = size;
    }
    //Problicus Video
    public void ShowVideo()
    {
        Debug.Log("Show Video");
        string urlVideo = Controller.instance.GetVideo();
        if (string.IsNullOrEmpty(urlVideo))
        {
            Debug.Log("No Video");
            // With no video URL, the video layer is closed, music volume is restored, and the icon
            // comes back when it is allowed.
            ObjVideo.SetActive(false);
            if (Controller.instance.isActive && sprIcon.sprite != null && !UIGamePlay.activeInHierarchy) ButtonIcon.SetActive(true);
            BGphiasau.SetActive(false);
            video.Stop();
            MusicAndSoundsController.instance.AudioSourceMusic.volume = 1f;
            return;
        }
        else if(Controller.instance.isActive)
        {
            video.url = Controller.instance.GetVideo();
            if (!UIGamePlay.activeInHierarchy)
            {
                video.Play();
                ObjVideo.SetActive(true);
                BGphiasau.SetActive(true);
                // Setting isFirstPlay makes Start skip the videoReady subscription the next time
                // it runs.
                LoadJsonData.instance.isFirstPlay = true;
                
                // Music is silenced while the promo video plays; _click_ExitVideo and the no-video
                // branch set it back to 1.
                MusicAndSoundsController.instance.AudioSourceMusic.volume = 0f;

                // Counts video showings. Starting from 0 the stored value goes to 1, then 2; on
                // the third showing num is 2, so the count resets to 0 and "ID" goes up by one.
                // The next Init in Start passes that ID.
                int num = PlayerPrefs.GetInt("numVideo");
                PlayerPrefs.SetInt("numVideo", num + 1);
                if (num >= 2)
                {
                    PlayerPrefs.SetInt("numVideo", 0);
                    PlayerPrefs.SetInt("ID", PlayerPrefs.GetInt("ID") + 1);
                }
            }
            else
            {
                return;
            }
        }     
    }
    public void _click_Video()
    {
        Debug.Log("Click Video");
        // Closes the video first so music and the icon are restored before the store page opens.
        _click_ExitVideo();
        string url = Controller.instance.GetStoreURL();
        Application.OpenURL(url);
    }
    public void _click_ExitVideo()
    {

        ObjVideo.SetActive(false);
        if (sprIcon.sprite != null)
        {
            ButtonIcon.SetActive(true);
        }
        BGphiasau.SetActive(false);
        video.Stop();
        MusicAndSoundsController.instance.AudioSourceMusic.volume = 1f;
    }

    void Start () 
	{
        Debug.Log(PlayerPrefs.GetInt("ID"));
        
        // The video listener is added only when no video has been shown yet (ShowVideo sets
        // isFirstPlay).
        if(LoadJsonData.instance.isFirstPlay == false)
        {
            //video
            Controller.instance.videoReady.AddListener(ShowVideo); 
        }
        Debug.Log("controller null: " + (Controller.instance == null));
        Debug.Log("metadata null: " + (Controller.instance.metadataReady == null));
        // A metadata result overwrites the stored "ID", so a later Init uses the value the
        // controller sent.
        Controller.instance.metadataReady.AddListener(result => {
            PlayerPrefs.SetInt("ID", result);
        });
        // Both listeners are attached before Init is called, so they are subscribed when it
        // starts.
        Controller.instance.Init("com.lormetix.polyconnection", PlayerPrefs.GetInt("ID"));
		
			
		TwABlurObj=BlurObj.GetComponent<TweenAlpha>();
		TwSPanelSetting=PanelSetting.GetComponent<TweenScale>();
		TextMusic=OnOffMusic.GetComponent<UILabel>();
		TextSound=OnOffSound.GetComponent<UILabel>();
		TwPCirSound=CirSound.GetComponent<TweenPosition>();
		TwPCirMusic=CirMusic.GetComponent<TweenPosition>();

		// Only a stored value of 1 counts as on; a missing key reads as 0, so music starts muted.
		if (PlayerPrefs.GetInt("music")==1) {
			
			TextMusic.text="    ON";
			TextMusic.color=new Color32(0,228,255,255);
			// The reverse direction of the knob tween is the ON position and the forward direction
			// is OFF, matching _click_SetMusic.
			TwPCirMusic.PlayReverse();
			UI2DSprite_CirMusic.color=Color.white;
			MusicAndSoundsController.instance.AudioSourceMusic.mute=false;
		}
		else{

			TextMusic.text="         OFF";
			TextMusic.color=new Color32(121,121,121,255);
			TwPCirMusic.PlayForward();
			UI2DSprite_CirMusic.color=new Color32(135,135,135,255);
			MusicAndSoundsController.instance.AudioSourceMusic.mute=true;
		}

		if (PlayerPrefs.GetInt("volume")==1) {
			
			TextSound.text="    ON";
			TextSound.color=new Color32(0,228,255,255);
			TwPCirSound.PlayReverse();
			// Calling ResetToBeginning after the play call restarts the knob tween from its start
			// for the chosen direction.
			TwPCirSound.ResetToBeginning();
			UI2DSprite_CirSound.color=Color.white;
			MusicAndSoundsController.instance.AudioSourceSounds.mute=false;
		}
		else{
			
			TextSound.text="         OFF";
			TextSound.color=new Color32(121,121,121,255);
			TwPCirSound.PlayForward();
			TwPCirSound.ResetToBeginning();
			UI2DSprite_CirSound.color=new Color32(135,135,135,255);
			MusicAndSoundsController.instance.AudioSourceSounds.mute=true;

		}
	}

	void Update () {
		
		// The tutorial object is created once, on the first frame after Start.
		if(firstMakeTutorial==false){
			
			firstMakeTutorial=true;
			Instantiate(Tutorial);
		}

		if(flag_NextLevel==true) {
			
			// The flag is consumed here, and isClickNextLevel is cleared, so one request starts
			// one EffectNextLevel run.
			flag_NextLevel=false;
			isClickNextLevel=false;
			StartCoroutine(EffectNextLevel());
		}
			

		// Once the back-to-menu button is showing, the tutorial mode on TouchPos is switched off.
		if(ButtonBackToMenu.activeInHierarchy && TouchPos.instance.isTutorial==true){
			
			TouchPos.instance.isTutorial=false;
		}

	}

	public void AutoClickNextLevel(float delay) {
		// A pending delayed click is cancelled first, so only the most recent delay takes effect.
		// For example, calls with 2 s and then 1 s set isClickNextLevel after 1 s, once.
		if (coroNextLevel != null) {
			StopCoroutine(coroNextLevel);
		}
		coroNextLevel = StartCoroutine(ActiveClickNextLevel(delay));
	}
	IEnumerator ActiveClickNextLevel(float delay) {
		yield return new WaitForSeconds(delay);
		isClickNextLevel = true;
	}

	IEnumerator EffectNextLevel() {
		
		// The background transition runs only in tap-to-play mode; in challenge mode this
		// coroutine does nothing.
		if (isClickTaptoPlay) {
			
			Sprite sprite = RandomBG.instance.RdBG ();
			RandomBG.instance.SprBG2.sprite2D = sprite;
			RandomBG.instance.SprBG1.sprite2D = sprite;

			if (UIInGameController.instance.UIGamePlay.activeInHierarchy) {
				UIInGameController.instance.TwAPass.delay = 0f;
				UIInGameController.instance.TwAPass.duration = 0.5f;
				UIInGameController.instance.TwAPass.PlayReverse ();
			}
			RandomBG.instance.TwABG1.duration = 0.5f;
			RandomBG.instance.TwABG1.delay = 0f;

			// BG1 fades from transparent to opaque over 0.5 s, covering the old background with
			// the new sprite, and then fades back out.
			RandomBG.instance.TwABG1.to = 1;
			RandomBG.instance.TwABG1.from = 0;
			RandomBG.instance.TwABG1.PlayForward ();
			RandomBG.instance.TwABG1.ResetToBeginning ();
			yield return new WaitForSeconds (0.5f);
			RandomBG.instance.TwABG1.duration = 0.5f;
			RandomBG.instance.TwABG1.delay = 0f;
			RandomBG.instance.TwABG1.to = 0;
			RandomBG.instance.TwABG1.from = 1;
			RandomBG.instance.TwABG1.PlayForward ();
			RandomBG.instance.TwABG1.ResetToBeginning ();
			yield return new WaitForSeconds (0.1f);
			// After the fade-out starts, the new sprite is copied into the main background and BG1
			// is made fully transparent.
			RandomBG.instance.SprBG.sprite2D = RandomBG.instance.SprBG1.sprite2D;
			RandomBG.instance.SprBG1.color = new Color32 (255, 255, 255, 0);
		}
	}

	public void _click_tapToPlay() {

		// The collider is disabled so a second tap cannot start another level load.
		// _click_Challenger does the same with its own collider.
		BoxTapToPlay.enabled=false;
		isClickTaptoPlay=true;
		isClickChanllenger=false;
		MusicAndSoundsController.instance.isSoundButton=true;
		Test.instance.isStop=true;
		ButtonIcon.SetActive(false);
		StartCoroutine(FadeTaptoPlay());

	}

	public void _click_Challenger() {
		
		BoxChallenge.enabled=false;
		isClickTaptoPlay=false;
		isClickChanllenger=true;
		MusicAndSoundsController.instance.isSoundButton=true;
		MakeLevel.instance.ObjUnlock.SetActive(false);
		Test.instance.isStop=true;
		ButtonIcon.SetActive(false);
		StartCoroutine(FadeTaptoPlay());
	}

	IEnumerator FadeTaptoPlay() {

		// Waits until the end of the frame before building the level and swapping the menu UI for
		// the gameplay UI.
		yield return new WaitForEndOfFrame();
		// The mode flag chooses which level index MakeLevel builds: the normal level or the
		// challenge level.
		if(!isClickChanllenger){

			MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevel);
		}
		else{

			MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevelChallenger);
		}

		taptoplay.SetActive(false);
		UIGamePlay.SetActive(true);
		flag_destroyTutorial=true;
	
		Sprite sprite = RandomBG.instance.RdBG();
		RandomBG.instance.SprBG.sprite2D = sprite;
		RandomBG.instance.SprBG2.sprite2D = sprite;
		RandomBG.instance.SprBG1.sprite2D = sprite;

		// All three background sprites get the same new image, and BG1 fades from 1 to 0 over it.
		RandomBG.instance.TwABG1.to = 0;
		RandomBG.instance.TwABG1.from = 1;
		RandomBG.instance.TwABG1.PlayForward ();
		RandomBG.instance.TwABG1.ResetToBeginning ();
	}

	public void _click_Rate() {
		
		GameServices.instance.Social.RateGame();
		MusicAndSoundsController.instance.isSoundButton=true;

	}

	public void _click_BackToMenu() {
		
		MusicAndSoundsController.instance.isSoundButton=true;
		AutoFade.LoadLevel("GamePlay", 0.5f,0.5f,Color.clear);
	}

	public void _click_RePlay() {

		isClickRePlay=true;
   
    }

	public void _click_SettingSound() {
        MusicAndSoundsController.instance.isSoundButton = true;
        BoxSetting.enabled=false;
		TwABlurObj.PlayForward();
		TwSPanelSetting.PlayForward();
		TwSPanelSetting.ResetToBeginning();
		PanelSetting.SetActive(true);
		Test.instance.isStop=true;
		flag_destroyTutorial=true;

		// The exit collider stays disabled for the first 0.5 s after the panel opens.
		StartCoroutine(ActiveExit());

	}
	IEnumerator ActiveExit() {

		BoxExitSetting.enabled = false;
		yield return new WaitForSeconds(0.5f);
		BoxExitSetting.enabled = true;

	}

	public void _click_ExitSetting() {
		
		MusicAndSoundsController.instance.isSoundButton=true;
		TwABlurObj.PlayReverse();
		PanelSetting.SetActive(false);
		// A fresh tutorial object is created each time the settings panel closes.
		Instantiate(Tutorial);

		// The settings button becomes clickable again 0.5 s later; it was disabled in
		// _click_SettingSound.
		StartCoroutine(ActiveSetting());

	}
	IEnumerator ActiveSetting() {
		yield return new WaitForSeconds (0.5f);
		BoxSetting.enabled=true;
	}

	public void _click_ADS() {
		GameServices.instance.InappPurchase.BuyProduct("game_199_noads");

		MusicAndSoundsController.instance.isSoundButton=true;

	}

	public void _click_SetMusic() {
		MusicAndSoundsController.instance.isSoundButton=true;
		// Toggles from the stored value: 0 becomes ON (stored 1), and any other value becomes OFF
		// (stored 0). The display, the saved pref and the mute state change together.
		if (PlayerPrefs.GetInt("music")==0) {
			
			TextMusic.text="    ON";
			TextMusic.color=new Color32(0,228,255,255);
			TwPCirMusic.PlayReverse();
			UI2DSprite_CirMusic.color=Color.white;
			PlayerPrefs.SetInt("music",1);

			MusicAndSoundsController.instance.AudioSourceMusic.mute=false;
		}
		else{

			TextMusic.text="         OFF";
			TextMusic.color=new Color32(121,121,121,255);
			TwPCirMusic.PlayForward();
			UI2DSprite_CirMusic.color=new Color32(135,135,135,255);
			PlayerPrefs.SetInt("music",0);

			MusicAndSoundsController.instance.AudioSourceMusic.mute=true;
		}
	}

	public void _click_SetVolume() {
		MusicAndSoundsController.instance.isSoundButton=true;
		// Same toggle as music, for the "volume" key and the sound-effects audio source.
		if (PlayerPrefs.GetInt("volume")==0) {
			
			TextSound.text="    ON";
			TextSound.color=new Color32(0,228,255,255);
			TwPCirSound.PlayReverse();
			UI2DSprite_CirSound.color=Color.white;
			PlayerPrefs.SetInt("volume",1);
			MusicAndSoundsController.instance.AudioSourceSounds.mute=false;
		}
		else{
			
			TextSound.text="         OFF";
			TextSound.color=new Color32(121,121,121,255);
			TwPCirSound.PlayForward();
			UI2DSprite_CirSound.color=new Color32(135,135,135,255);
			PlayerPrefs.SetInt("volume",0);
			MusicAndSoundsController.instance.AudioSourceSounds.mute=true;
		}
	}

	public void _click_RestorePurchase() {
		
		GameServices.instance.InappPurchase.RestorePurchases();
		MusicAndSoundsController.instance.isSoundButton = true;
	}
		
	public void _click_Share() {
		
		MusicAndSoundsController.instance.isSoundButton=true;
		GameServices.instance.Social.ShareGame();

	}
	public void _click_NextLevel() {

		MusicAndSoundsController.instance.isSoundButton=true;
		// Sets the flag directly, without the delay that AutoClickNextLevel uses.
		isClickNextLevel=true;
		MakeLevel.instance.ObjUnlock.SetActive(false);

	}

	 public static void ReplaceJsonValue()
	{
		string path="C:/Users/Admin/Desktop/PolyConnection/Assets/Resources/Challenge1.txt";
		string text ;

		// Loads the Challenge1 text resource and writes an edited copy of it to a fixed file path
		// on disk.
		TextAsset textAsset = Resources.Load<TextAsset> ("Challenge1");

		Debug.Log (textAsset.ToString().LastIndexOf("}"));
		Debug.Log (textAsset.ToString().IndexOf("{"));

		 text= textAsset.ToString ();
		 // Removes the first character, then the character at index 11000 of the shortened text.
		 // The text must be longer than 11001 characters, or Remove throws
		 // ArgumentOutOfRangeException.
		 text = text .Remove (0, 1);
		 Debug.Log (text.Length);
		text = text.Remove (11000, 1);
		File.WriteAllText(path, text);
	}

}
