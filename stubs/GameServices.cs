// Stand-in for the ads, in-app store and social services: ads count as watched at once, the store answers unpaid (no network)
using UnityEngine;

/// <summary>
/// Callers reach it through the instance set in Awake; a rewarded ad type other than 0 or 1 only
/// logs, and RateGame saves CallRate as 1 before opening the page.
/// </summary>
public class GameServices : MonoBehaviour
{
    public static GameServices instance;
    public Ads Advertisement { get; } = new Ads();
    public Store InappPurchase { get; } = new Store();
    public SocialService Social { get; } = new SocialService();

    void Awake() { instance = this; }

    public class Ads
    {
        // 0: free hint (+1 countHint); 1: the reward's x3.
        public void ShowRewardedADS(int type)
        {
            Debug.Log("Rewarded ad " + type + " watched");
            if (type == 0)
            {
                PlayerPrefs.SetInt("countHint", PlayerPrefs.GetInt("countHint") + 1);
                UIInGameController.instance.DoneBuyHint();
            }
            else if (type == 1) UIInGameController.instance.DoneClickX3Hint();
        }
        public void ShowIntersitialADS() => Debug.Log("Interstitial ad shown");
    }

    public class Store
    {
        public void BuyProduct(string productId) => Debug.Log("Purchase " + productId + ": not paid, nothing granted");
        public void RestorePurchases() => Debug.Log("Restore purchases: nothing to restore");
    }

    public class SocialService
    {
        const string StorePage = "https://store.example/app/this-game";
        public int CallRate => PlayerPrefs.GetInt("CallRate");
        public void RateGame() { PlayerPrefs.SetInt("CallRate", 1); Application.OpenURL(StorePage); }
        public void MoreGames() => Application.OpenURL("https://store.example/developer");
        public void ShareGame() => Debug.Log("Share game: " + StorePage);
    }
}
