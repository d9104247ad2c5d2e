/*
 * Keeps one ad object alive across scene loads. The first Awake claims the static instance, marks
 * its object to survive loads, subscribes the reward handler and shows the top banner; any later
 * copy destroys its own object. The public methods show or hide ads when scripts call them. When a
 * rewarded video pays out, HandleReward reads PlayerPrefs flags to choose between reviving a game
 * over, granting fuel and adding coins.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Shows the banners, the interstitial and the rewarded video, and gives each reward to whoever asked
/// for it through PlayerPrefs. One instance lives across scenes, as BGSound does.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public string MoreGamesURL;
    static GoogleMobileAdsDemoScript instance = null;
    BannerView bannerView = new BannerView(AdPosition.Bottom);
    BannerView bannerTop = new BannerView(AdPosition.Top);
    InterstitialAd interstitial = new InterstitialAd();
    RewardedAd rewardedAd = new RewardedAd();

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        rewardedAd.OnUserEarnedReward += HandleReward;
        bannerTop.Show();
    }

    public void ShowBannerAds()
    {
        bannerView.Show();
    }

    public void HideBannerAds()
    {
        bannerView.Hide();
    }

    public void HideBannerTop()
    {
        bannerTop.Hide();
    }

    public void Show_I()
    {
        interstitial.Show();
    }

    public void Show_R()
    {
        rewardedAd.Show();
    }

    public void MoreGames()
    {
        Application.OpenURL(MoreGamesURL);
    }

    void HandleReward()
    {
        if (PlayerPrefs.GetInt("GameOver") == 1)
        {
            PlayerPrefs.SetInt("GameOver", 0);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Play_Area>().Game_overGive();
        }
        else if (PlayerPrefs.GetInt("DubolFuel") != 0)
        {
            Play_Area P = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Play_Area>();
            // A DubolFuel of 1 doubles the fuel and any other nonzero value refuels; both clear
            // the flag afterwards.
            if (PlayerPrefs.GetInt("DubolFuel") == 1)
            {
                P.DubolFuel_G();
            }
            else
            {
                P.Reful_G();
            }
            PlayerPrefs.SetInt("DubolFuel", 0);
        }
        else
        {
            // With no flag set, GetCoins is added to Total_Coin; Splash sets GetCoins to 250 on
            // the first run, so 0 coins becomes 250.
            PlayerPrefs.SetInt("Total_Coin", PlayerPrefs.GetInt("Total_Coin") + PlayerPrefs.GetInt("GetCoins"));
        }
    }
}
