/*
 * Runs a puzzle round's win, hint and replay handling as a singleton that other components poll
 * and write. Each frame, Update reacts to flags set elsewhere: Ktra starts the win check against
 * DotCount, GameSetting's hint flag reveals the next hint object, and its replay flag starts
 * Replay. A win in play mode advances and saves the level, then WaitingNextLevel runs the
 * transition, ad and pass panel before building the next map; a win while the tap-to-play screen
 * shows runs Reset instead. Click handlers store the pressed object in DotClick and raise isClick
 * for the dot logic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static GameController instance;

    /// <summary>
    /// Raised on a win and cleared by Active after a Reset; while set, the click handlers ignore
    /// input and the replay flag is not acted on.
    /// </summary>
    [HideInInspector]
    public bool flag_Win; //la co

    /// <summary>
    /// Raised by the click handlers and by Replay to have the dot logic handle DotClick; Replay
    /// waits for it to drop back to false.
    /// </summary>
    [HideInInspector]
    public bool isClick;
    [HideInInspector]
    public bool replay;
    /// <summary>
    /// Polled in Update and cleared on the frame it is seen, so each raise runs the win check once.
    /// </summary>
    [HideInInspector]
    public bool Ktra;
    [HideInInspector]
    public bool isReset;
    [HideInInspector]
    public bool isClickSlide;

    [HideInInspector]
    public bool isClickStartJump;

    [HideInInspector]
    public GameObject DotClick;

    [HideInInspector]
    public GameObject Dot_click;
    public int DotCount;

    [SerializeField]
    private TweenAlpha TwA;

    public List<Button> btnList = new List<Button>();

    public List<DotController> AllColor;

    /// <summary>
    /// The world distance between two references becomes KcThang; only the first entry is
    /// null-checked, so the list needs at least two entries.
    /// </summary>
    public List<RectTransform> thamChieuKcThang;

    [SerializeField]
    private GameObject Animal;

    private TweenAlpha TwA_Animal;

    public float KcThang;

    /// <summary>
    /// Revealed one at a time, in list order, by each hint request; all are hidden again on a
    /// play-mode win.
    /// </summary>
    public List<GameObject> Hint;

    public bool isTutorial;

    CanvasGroup cg;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DelaySetKcThang());
        if (Animal != null)
        {
            TwA_Animal = Animal.GetComponent<TweenAlpha>();
        }
        
    }
    /// <summary>
    /// After 0.6 s, KcThang becomes the distance between the two reference positions, or 0.8 when
    /// the first is missing; tutorial scenes also get a CanvasGroup here.
    /// </summary>
    IEnumerator DelaySetKcThang()
    {
        yield return new WaitForSeconds(0.6f);
        if (thamChieuKcThang[0] != null)
            KcThang = Vector2.Distance(thamChieuKcThang[0].position, thamChieuKcThang[1].position);
        else
            KcThang = 0.8f;

            if (isTutorial)
        {
            cg = gameObject.AddComponent<CanvasGroup>();
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Ktra)
        {
            Ktra = false;
            if (DotCount <= 0)
            {
                MakeLevel.instance.ResetInformationMakeMapJson();
                if (!GameSetting.instance.taptoplay.activeInHierarchy)
                    MusicAndSoundsController.instance.isSoundWin = true;
                GameSetting.instance.isClickNextLevel = false;
                flag_Win = true;
                foreach (DotController item in AllColor)
                {
                    item.DotImg.GetComponent<TweenScale>().style = UITweener.Style.Once;
                    item.DotImg.GetComponent<TweenScale>().PlayReverse();
                }
                if (UIInGameController.instance.UIGamePlay.activeInHierarchy)
                {
                    UIInGameController.instance.UnlockChallenge();
                    UIInGameController.instance.ButtonHint.SetActive(false);
                }
                // With the tap-to-play screen visible, the win neither advances nor saves a level;
                // Reset puts the board back instead.
                if (!GameSetting.instance.taptoplay.activeInHierarchy)
                {
                    foreach (var item in Hint)
                    {
                        item.SetActive(false);
                    }
                    if (!GameSetting.instance.isClickChanllenger)
                    {
                        // The ranges are tested before the increment, so they refer to the level
                        // just finished: finishing level 29 reverses the tips tween, then moves to
                        // 30.
                        if ((MakeLevel.instance.currentLevel >= 28 && MakeLevel.instance.currentLevel <= 30) ||
                            (MakeLevel.instance.currentLevel >= 72 && MakeLevel.instance.currentLevel <= 74) ||
                            (MakeLevel.instance.currentLevel >= 93 && MakeLevel.instance.currentLevel <= 95) ||
                            (MakeLevel.instance.currentLevel >= 112 && MakeLevel.instance.currentLevel <= 114))
                            MakeLevel.instance.TwATips.PlayReverse();
                    }
                    else
                    {
                        if ((MakeLevel.instance.currentLevelChallenger <= 9) ||
                            (MakeLevel.instance.currentLevelChallenger >= 18 && MakeLevel.instance.currentLevelChallenger <= 20))
                            MakeLevel.instance.TwATips.PlayReverse();
                    }

                    if (!GameSetting.instance.isClickChanllenger)
                    {
                        MakeLevel.instance.currentLevel++;
                        // finishing level 40 with highLevel 40 makes both 41 and saves 41 under
                        // "Level", while finishing level 12 leaves highLevel alone.
                        if (MakeLevel.instance.currentLevel > MakeLevel.instance.highLevel)
                        {
                            MakeLevel.instance.highLevel++;
                            PlayerPrefs.SetInt("Level", MakeLevel.instance.highLevel);
                        }
                    }
                    else
                    {
                        MakeLevel.instance.currentLevelChallenger++;
                        if (MakeLevel.instance.currentLevelChallenger > MakeLevel.instance.highLevelChallenger)
                        {
                            MakeLevel.instance.highLevelChallenger++;
                            PlayerPrefs.SetInt("LevelChallenger", MakeLevel.instance.highLevelChallenger);
                        }
                    }
                    
                    StartCoroutine(WaitingNextLevel());
                }
                else
                {
                    StartCoroutine(Reset());
                }
                // Random.Range with int bounds excludes the upper one, so n is 0, 1 or 2.
                var n = UnityEngine.Random.Range(0, 3);
                if (n == 0)
                {
                    UIInGameController.instance.TextPass.text = "Perfect";
                }
                if (n == 1)
                {
                    UIInGameController.instance.TextPass.text = "Excellent";
                }
                if (n == 2)
                {
                    UIInGameController.instance.TextPass.text = "Great";
                }
            }
        }

        // Each request activates only the first inactive hint; the first hint also raises the
        // replay flag, and the last one hides the hint button.
        if (GameSetting.instance.isClickHint)
        {
            GameSetting.instance.isClickHint = false;
            foreach (var item in Hint)
            {
                if (!item.activeInHierarchy)
                {
                    item.SetActive(true);
                    if (item.name == Hint[0].name)
                        GameSetting.instance.isClickRePlay = true;
                    if (item.name == Hint[Hint.Count - 1].name)
                        UIInGameController.instance.ButtonHint.SetActive(false);
                    break;
                }
            }   
        }

        // This block follows the hint block, so a replay raised by the first hint starts in the
        // same frame; it is skipped once the level is won.
        if (GameSetting.instance.isClickRePlay && !flag_Win)
        {
            if (!GameSetting.instance.taptoplay.activeInHierarchy)
                MusicAndSoundsController.instance.isSoundButton = true;
            GameSetting.instance.isClickRePlay = false;
            StartCoroutine(Replay());
        }
    }


    /// <summary>
    /// Replays each plain dot in turn by imitating a click on its first DotComplete entry. For each
    /// it waits 0.02 s, then until isClick is cleared, then until that dot's DotComplete is back to
    /// one entry before moving on.
    /// </summary>
    IEnumerator Replay()
    {
        foreach (var item in AllColor)
        {
            if (item.isActiveAndEnabled && !item.ImColorMix && !item.isJumper && !item.isCopy)
            {
                DotClick = item.DotComplete[0];
                isClick = true;
                replay = true;
                yield return new WaitForSeconds(0.02f);
                yield return new WaitWhile(() => isClick);
                yield return new WaitWhile(() => item.DotComplete.Count != 1);
            }
        }
    }

    /// <summary>
    /// After 1 s, TwA fades out; the method waits for GameSetting.isMoved and clears it, hides
    /// every dot and sends it back to its first DotComplete entry, then fades TwA back in 2 s
    /// later.
    /// </summary>
    IEnumerator Reset()
    {
        yield return new WaitForSeconds(1f);


        TwA.from = 1f;
        TwA.to = 0f;
        TwA.delay = .6f;
        TwA.duration = .1f;
        TwA.ResetToBeginning();
        TwA.PlayForward();

        yield return new WaitWhile(() => !GameSetting.instance.isMoved);
        GameSetting.instance.isMoved = false;
        foreach (var item in AllColor)
        {
            StartCoroutine(Active(item));
            item.ComeBackTo(item.DotComplete[0], false);
        }

        yield return new WaitForSeconds(2f);
        TwA.from = 0f;
        TwA.to = 1f;
        TwA.duration = .1f;
        TwA.ResetToBeginning();
        TwA.PlayForward();
    }

    /// <summary>
    /// Hides a dot for half a second: its colors go clear, its line moves to sorting order -18, and
    /// its scale tween ping-pongs. Afterwards, clearing flag_Win lets clicks and replays through
    /// again.
    /// </summary>
    IEnumerator Active(DotController i)
    {
        i.dontSetColor = true;
        i.mLineRenderer.sortingOrder = -18;
        i.Dot_img.color = Color.clear;
        i.gameObject.GetComponent<Image>().color = Color.clear;
        i.DotImg.GetComponent<TweenScale>().style = UITweener.Style.PingPong;
        i.DotImg.GetComponent<TweenScale>().PlayForward();
        i.DotImg.GetComponent<TweenScale>().ResetToBeginning();
        yield return new WaitForSeconds(.5f);
        flag_Win = false;
        i.activeEffectWin = false;
        i.dontSetColor = false;
        i.mLineRenderer.sortingOrder = -1;
    }

    /// <summary>
    /// Each call adds another listener, so a second call makes every button run _click1 twice per
    /// press.
    /// </summary>
    public void _AddListener()
    {
        foreach (var item in btnList)
        {
            item.onClick.AddListener(delegate { _click1(); });
        }
    }

    /// <summary>
    /// Takes the pressed object from the EventSystem's current selection and raises isClick only
    /// for objects tagged "0" or named with "Again"; other buttons still overwrite DotClick and
    /// Dot_click.
    /// </summary>
    void _click1()
    {
        if (!flag_Win && !UIInGameController.instance.GetMoreHint.activeInHierarchy)
        {
            Dot_click = DotClick = EventSystem.current.currentSelectedGameObject;
            if (DotClick.tag == "0" || DotClick.name.IndexOf("Again") != -1)
            {
                isClick = true;
            }
        }
    }

    public void _click()
    {
        if (!flag_Win && !UIInGameController.instance.GetMoreHint.activeInHierarchy)
        {
            Dot_click = DotClick = EventSystem.current.currentSelectedGameObject;
            if (DotClick.tag == "0" || DotClick.name.IndexOf("Again") != -1)
            {
                isClick = true;
            }
        }
    }

    public void _click_reset()
    {
        isReset = true;
    }

    /// <summary>
    /// Waits 0.08 s per dot in the longest DotComplete list, so 10 dots give 0.8 s; AllColor must
    /// not be empty.
    /// </summary>
    IEnumerator WaitingNextLevel()
    {
        int Max = AllColor[0].DotComplete.Count;
        foreach (var item in AllColor)
        {
            if (Max < item.DotComplete.Count)
                Max = item.DotComplete.Count;
        }
        
        yield return new WaitForSeconds(Max * 0.08f);
        // currentLevel was already incremented in Update, so 16 and 21 here follow finishing
        // levels 15 and 20.
        if (GameSetting.instance.isClickTaptoPlay && MakeLevel.instance.currentLevel == 16)
        {
            yield return new WaitForSeconds(0.1f);
            MakeLevel.instance.ObjReward.SetActive(true);
        }
        if (GameSetting.instance.isClickTaptoPlay && MakeLevel.instance.currentLevel == 21)
        {
            yield return new WaitForSeconds(0.1f);
            MakeLevel.instance.ObjUnlock.SetActive(true);
        }
        GameSetting.instance.isClickNextLevel = false;
        float delay = 0;
        // The Animal path fades the animal and a new background in, fades this object and every
        // active line out, and sets delay to 3 for the later branch.
        if (Animal!=null)
        {
            RandomBG.instance.SprBG2.sprite2D = RandomBG.instance.RdBG();

            TwA_Animal.duration = 2f;
            TwA_Animal.delay = 0;
            TwA_Animal.PlayForward();
            TwA_Animal.ResetToBeginning();

            delay = 3f;

            RandomBG.instance.TwABG2.duration = 1.8f;
            RandomBG.instance.TwABG2.delay = 0f;
            RandomBG.instance.TwABG2.to = 1f;
            RandomBG.instance.TwABG2.from = 0f;
            RandomBG.instance.TwABG2.PlayForward();
            RandomBG.instance.TwABG2.ResetToBeginning();

            // A new CanvasGroup is added each time; the loop eases its alpha toward 0 once per
            // fixed update until it drops to 0.001.
            CanvasGroup cg = gameObject.AddComponent<CanvasGroup>();
            foreach (var item in AllColor)
            {
                if (item.isActiveAndEnabled)
                {
                    TweenAlpha tweenAlpha = item.mLineRenderer.gameObject.AddComponent<TweenAlpha>();
                    tweenAlpha.from = 1;
                    tweenAlpha.to = 0;
                    tweenAlpha.duration = 0.75f;
                    tweenAlpha.ResetToBeginning();
                    tweenAlpha.PlayForward();
                }
            }
            while (cg.alpha > 0.001f)
            {
                cg.alpha = iTween.FloatUpdate(cg.alpha, 0, 3);
                yield return new WaitForFixedUpdate();
            }
            GameSetting.instance.AutoClickNextLevel(12.5f);
        }
        else
        {
            // Without an Animal, the coroutine waits while the reward popup stays open, and after
            // level 20 also waits on the unlock popup.
            GameSetting.instance.AutoClickNextLevel(10f);
            yield return new WaitWhile(() => MakeLevel.instance.ObjReward.activeInHierarchy);
            if (GameSetting.instance.isClickTaptoPlay && MakeLevel.instance.currentLevel == 21)
            {
                yield return new WaitWhile(() => MakeLevel.instance.ObjUnlock.activeInHierarchy);
                // After the play-mode win that unlocks the challenge, the coroutine stops here when the
                // popup's Challenge button left play mode, skipping the ad, the rating prompt and the next level.
                if (!GameSetting.instance.isClickTaptoPlay) yield break;
            }
        }
            
        yield return new WaitForSeconds(1);
        GameServices.instance.Advertisement.ShowIntersitialADS();
        UIInGameController.instance.ShowRateDialog();
        UIInGameController.instance.TwAPass.delay = 0;
        UIInGameController.instance.TwAPass.duration = 0.3f;
        UIInGameController.instance.Pass.SetActive(true);
        UIInGameController.instance.TwAPass.PlayForward();

        yield return new WaitWhile(() => !GameSetting.instance.isClickNextLevel);
        RandomBG.instance.SprBG.sprite2D = RandomBG.instance.SprBG1.sprite2D = RandomBG.instance.SprBG2.sprite2D;
        GameSetting.instance.flag_NextLevel = true;
        yield return new WaitForSeconds(0.2f);

        // delay is still 0 only on the path without an Animal, which scales the map up instead of
        // fading the animal out.
        if (delay == 0)
        {
            var TwS = MakeLevel.instance.Map.GetComponent<TweenScale>();
            TwS.to = Vector3.one * 0.015f;
            TwS.from = Vector3.one * 0.01f;
            TwS.PlayForward();
            TwS.ResetToBeginning();
        }
        else
        {
            TwA_Animal.PlayReverse();

            UIInGameController.instance.TwAPass.delay = 0;
            UIInGameController.instance.TwAPass.duration = 2.5f;
            UIInGameController.instance.TwAPass.PlayReverse();
            yield return new WaitForSeconds(2);
            // Deactivating this object stops its coroutines, but no yield follows, so the lines
            // below still run in this step.
            gameObject.SetActive(false);
            RandomBG.instance.SprBG.sprite2D = RandomBG.instance.SprBG2.sprite2D;
            RandomBG.instance.TwABG2.PlayReverse();
        }
        GameSetting.instance.ButtonBanner.SetActive(false);
        if (GameSetting.instance.isClickChanllenger)
        {
            MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevelChallenger);
        }
        else
        {
            MakeLevel.instance.Make_Level(MakeLevel.instance.currentLevel);
        }
    }

    
}
