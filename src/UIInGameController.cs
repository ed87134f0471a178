/*
 * Runs the in-game hint UI and the rate prompt. The hint count is kept in the field countHint and
 * mirrored to PlayerPrefs "countHint". A badge (BGTextHint) shows the count and is active only
 * while hints remain; _click_Hint uses its visibility to decide between spending a hint and
 * opening the get-more-hints panel. Hints are added by rewarded ads (+1 or +3) or by purchases. A
 * spent hint is passed to GameSetting through its isClickHint flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIInGameController : MonoBehaviour {

	public static UIInGameController instance;

	public GameObject GetMoreHint;
	public GameObject Pass;
	public GameObject ButtonHint;
	public GameObject UIGamePlay;
	public UILabel TextPass;

	[SerializeField] private BoxCollider BoxChallenge;
	[SerializeField] private GameObject BGTextHint;
	[SerializeField] private GameObject TipsUnlockChallenge;
	[SerializeField] private UILabel TextHint;
	[SerializeField] private UILabel Challenge1;
	[SerializeField] private UISprite Challenge2;
	[SerializeField] private List<UI2DSprite> ReActiveFreeHint;
	[SerializeField] private UILabel TextWatchVideo;
	[HideInInspector] public TweenAlpha TwAPass;
	TweenScale TwSGetMoreHint;
	int countHint;
	/// <summary>
	/// Counts ShowRateDialog calls in memory only; it starts at 0 each time this component is
	/// created.
	/// </summary>
	int playCount = 0;

	private void Awake() {
		instance=this;
	}

	void Start () {
		
		TwAPass=Pass.GetComponent<TweenAlpha>();
		TwSGetMoreHint=GetMoreHint.GetComponent<TweenScale>();
		countHint=PlayerPrefs.GetInt("countHint");
		if (countHint > 0) {
			BGTextHint.SetActive (true);
			TextHint.text = "" + countHint;
		}

	}

	public void UnlockChallenge() {
		
		// Because && binds tighter than ||, this reads as (collider disabled and highLevel above
		// 20) or either reset pref equal to 1.
		if(BoxChallenge.enabled==false && MakeLevel.instance.highLevel>20 || PlayerPrefs.GetInt("resetChallenge")==1 || PlayerPrefs.GetInt("resetPlay")==1){
			Challenge2.color = Color.white;
			Challenge1.color = Color.white;
			BoxChallenge.enabled = true;
			TipsUnlockChallenge.SetActive(false);

		}
	}

	public void DoneBuyHint() {
		
		StartCoroutine(ExitGetMoreHint());
		// Re-reads the stored count rather than using the in-memory field.
		countHint=PlayerPrefs.GetInt("countHint");
		if (countHint > 0) {
			BGTextHint.SetActive (true);
			TextHint.text = "" + countHint;
		}

	}

	public void _click_ExitHint() {
		
		MusicAndSoundsController.instance.isSoundButton=true;
		StartCoroutine(ExitGetMoreHint());

	}

	public void _click_FreeHint() {
		
		MusicAndSoundsController.instance.isSoundButton=true;

		GameServices.instance.Advertisement.ShowRewardedADS(0);

	}

	public void _click_BuyHint1() {
		
		MusicAndSoundsController.instance.isSoundButton=true;

		GameServices.instance.InappPurchase.BuyProduct("game_hint_3_099");

	}

	    public void _click_BuyHint2() {

        MusicAndSoundsController.instance.isSoundButton = true;

        GameServices.instance.InappPurchase.BuyProduct("game_hint_7_199");

    }

    public void _click_Hint() {
		
		MusicAndSoundsController.instance.isSoundButton=true;

		// A hidden badge means no hints are left, so the tap opens the purchase panel. For
		// example, with count 1 a tap spends it, leaves 0 and hides the badge, so the next tap
		// opens the panel.
		if (BGTextHint.activeInHierarchy == false) {
			TwSGetMoreHint.PlayForward ();
			TwSGetMoreHint.ResetToBeginning ();
			GetMoreHint.SetActive (true);
			UIGamePlay.SetActive (false);
		} else {

			GameSetting.instance.isClickHint = true;
			countHint--;
			PlayerPrefs.SetInt ("countHint", countHint);
			if (countHint < 1) {
				BGTextHint.SetActive (false);
			}
			TextHint.text = "" + countHint;
		}
	}

	public void _click_Accept() {
		Debug.Log ("_click_Accept");
		MusicAndSoundsController.instance.isSoundButton = true;
		MakeLevel.instance.ObjReward.SetActive (false);
		// The reward adds one hint, and the count is saved right away.
		countHint++;
		TextHint.text = "" + countHint;
		BGTextHint.SetActive (true);
		PlayerPrefs.SetInt ("countHint", countHint);
	}

	public void _click_x3Hint() {
		
		MusicAndSoundsController.instance.isSoundButton=true;

		GameServices.instance.Advertisement.ShowRewardedADS(1);
	}

	public void DoneClickX3Hint() {
		
		MakeLevel.instance.ObjReward.SetActive(false);

		// The triple reward adds 3, so a count of 2 becomes 5.
		countHint += 3;
		TextHint.text=""+countHint;
		BGTextHint.SetActive (true);
		PlayerPrefs.SetInt("countHint", countHint);

	}

	IEnumerator ExitGetMoreHint() {
		
		TwSGetMoreHint.PlayReverse();
		// Waits 0.3 s for the scale-out tween before swapping back to the gameplay UI.
		yield return new WaitForSeconds(0.3f);
		GetMoreHint.SetActive(false);
		UIGamePlay.SetActive(true);

		if (countHint > 0) {
			BGTextHint.SetActive (true);
			TextHint.text = "" + countHint;
		}
	}

	public GameObject rateDialog;
	public void ShowRateDialog()
	{
		playCount++;
		// The dialog opens on the 15th call only when CallRate is 0; otherwise the counter keeps
		// rising and the check repeats on each later call.
		if (playCount >= 15 && GameServices.instance.Social.CallRate == 0)
		{
			playCount = 0;
			rateDialog.SetActive(true);
		}
	}

	public void RateNow()
	{
		GameServices.instance.Social.RateGame();
		rateDialog.SetActive(false);
	}

	public void Later()
	{
		rateDialog.SetActive(false);
	}

	public void MoreGames()
	{
		GameServices.instance.Social.MoreGames();
	}
}
