/*
 * Runs the bike selection screen: it cycles a showcase of bike objects, shows stat bars, and
 * handles buying, free-coin ads and starting play. Selection, balance, unlock flags and prices
 * live in PlayerPrefs under "MyBike", "Total_Coin", "<index>UnLock" and "<index>price". ShowCar
 * must store "MyBike" before Fill_Amount and Car_Select read it. Update refreshes the coin text
 * every frame so purchases and rewards show without extra calls.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChooseBike : MonoBehaviour
{
    public Text CoinBox;
    /*******  For Size Of Cars *******/
    int _Current = 0;
    int Current_ID = 0;
    public GameObject[] User_Bike;
    public Canvas FreeCoinCanvas;
    public Image SpeedFill;
    public Image AcceFill;
    public Image HandleFill;
    public Image NitroFill;
    public Canvas LockC;
    public Text BuyT;
    public GameObject BuyButton;
    public Canvas BuyCanvas;
    public Canvas NoMore;
    public Text FreeCoin_Text;
    public Button Free_Button;
    public Canvas NoInternet;
    void Start()
    {
        this._Current = 0;
        CoinBox.text = PlayerPrefs.GetInt("Total_Coin").ToString();
        // Resets the stored selection to the first bike so the stat bars and lock state match
        // index 0.
        PlayerPrefs.SetInt("MyBike", _Current);
        Fill_Amount();
        Car_Select();
        // GameObject.Find returns null when no ad object exists in the scene, and the ad call is
        // then skipped.
        GameObject getObject = GameObject.Find("Mobile_AD");
        if (getObject)
        {
            GoogleMobileAdsDemoScript ADS_hide = getObject.GetComponent<GoogleMobileAdsDemoScript>();
            ADS_hide.HideBannerAds();
        }
    }

    void Update()
    {
        CoinBox.text = PlayerPrefs.GetInt("Total_Coin").ToString();
        Free_CoinText();
    }

    public void Forword()
    {
        Current_ID++;
        ShowCar(_Current + 1);
        Car_Select();
        Fill_Amount();
    }

    public void Backword()
    {
        Current_ID--;
        ShowCar(_Current - 1);
        Car_Select();
        Fill_Amount();
    }

    /// <summary>
    /// Wraps out-of-range indices: -1 goes to the last bike and Length goes to 0, so Forword and
    /// Backword loop through the showcase.
    /// </summary>
    public void ShowCar(int ID)
    {
        if (ID < 0)
        {
            ID = (User_Bike.Length - 1);
        }
        else if (ID > User_Bike.Length - 1)
        {
            ID = 0;
        }
        // The previous bike must be hidden before _Current is overwritten, or it would stay
        // visible.
        User_Bike[_Current].SetActive(false);

        _Current = ID;

        User_Bike[_Current].SetActive(true);
        PlayerPrefs.SetInt("MyBike", ID);

    }

    public void Fill_Amount()
    {
        // Fixed bar values for indices 0 to 5; any other index leaves the bars as they were.
        if (PlayerPrefs.GetInt("MyBike") == 0)
        {
            SpeedFill.fillAmount = 0.16f;
            AcceFill.fillAmount = 0.22f;
            HandleFill.fillAmount = 0.30f;
            NitroFill.fillAmount = 0.12f;
        }
        else if (PlayerPrefs.GetInt("MyBike") == 1)
        {
            SpeedFill.fillAmount = 0.28f;
            AcceFill.fillAmount = 0.32f;
            HandleFill.fillAmount = 0.43f;
            NitroFill.fillAmount = 0.25f;
        }
        else if (PlayerPrefs.GetInt("MyBike") == 2)
        {
            SpeedFill.fillAmount = 0.4f;
            AcceFill.fillAmount = 0.39f;
            HandleFill.fillAmount = 0.52f;
            NitroFill.fillAmount = 0.36f;
        }
        else if (PlayerPrefs.GetInt("MyBike") == 3)
        {

            SpeedFill.fillAmount = 0.6f;
            AcceFill.fillAmount = 0.49f;
            HandleFill.fillAmount = 0.65f;
            NitroFill.fillAmount = 0.40f;
        }
        else if (PlayerPrefs.GetInt("MyBike") == 4)
        {
            SpeedFill.fillAmount = 0.68f;
            AcceFill.fillAmount = 0.63f;
            HandleFill.fillAmount = 0.75f;
            NitroFill.fillAmount = 0.62f;
        }
        else if (PlayerPrefs.GetInt("MyBike") == 5)
        {
            SpeedFill.fillAmount = 0.85f;
            AcceFill.fillAmount = 0.9f;
            HandleFill.fillAmount = 0.95f;
            NitroFill.fillAmount = 0.82f;
        }
    }

    public void Car_Select()
    {
        // The key is the index followed by "UnLock", such as "2UnLock"; an unset key reads 0, so a
        // bike counts as locked until that flag is set to 1.
        if (PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBike") + "UnLock") == 1)
        {
            LockC.enabled = false;
            BuyButton.SetActive(false);
        }
        else
        {
            BuyButton.SetActive(true);
            LockC.enabled = true;
            // An unset price key reads as 0.
            BuyT.text = PlayerPrefs.GetInt(_Current + "price").ToString();
        }
    }

    /****************************Main Menu ****************************/
    public void Back_Click()
    {
        Application.LoadLevel("Splash");
    }

    /*****************************Free Click*************************/
    public void Free_Click()
    {
        FreeCoinCanvas.enabled = true;
    }

    /*************** No Thanx ***********************/
    public void No_Thanx()
    {
        FreeCoinCanvas.enabled = false;
    }

    /******Watch_Click ***************/
    public void Watch_Click()
    {
        FreeCoinCanvas.enabled = false;
        StartCoroutine("CheckInternetConnection");
    }

    IEnumerator CheckInternetConnection()
    {
        // Fetches a web page only to test connectivity; a null error means the request succeeded.
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error == null)
        {
            GameObject getObjectADS = GameObject.Find("Mobile_AD");
            if (getObjectADS)
            {
                GoogleMobileAdsDemoScript ADS = getObjectADS.GetComponent<GoogleMobileAdsDemoScript>();
                ADS.Show_R();
            }
            // Disabled after a successful request; FreeButton re-enables it after 10 seconds, and
            // it also runs after a failed request.
            Free_Button.interactable = false;
        }
        else
        {
            NoInternet.enabled = true;
        }
        StartCoroutine("FreeButton");
        StopCoroutine("CheckInternetConnection");

    }

    IEnumerator FreeButton()
    {
        yield return new WaitForSeconds(10);
        Free_Button.interactable = true;
        StopCoroutine("FreeButton");
    }

    public void OkNointer()
    {
        NoInternet.enabled = false;
    }
    /*********************   End of Free Coin ************************/

    /********************** Play ********************/
    public void Play_Click()
    {
        // Pressing Play does nothing while the selected bike is locked.
        if (PlayerPrefs.GetInt(PlayerPrefs.GetInt("MyBike") + "UnLock") == 1)
        {
            Application.LoadLevel("Loding...");
        }
    }

    /********************** Buy *********************/
    /******** buy **********/
    public void Buy_Click()
    {
        // With 500 coins and a price of 300, the balance becomes 200 and "<index>UnLock" is set to
        // 1.
        int price = PlayerPrefs.GetInt(_Current + "price");
        BuyCanvas.enabled = false;
        // A balance short of the price opens NoMore and changes nothing else.
        if (price <= PlayerPrefs.GetInt("Total_Coin"))
        {
            PlayerPrefs.SetInt("Total_Coin", PlayerPrefs.GetInt("Total_Coin") - price);
            PlayerPrefs.SetInt(_Current + "UnLock", 1);
            LockC.enabled = false;
            BuyButton.SetActive(false);
        }
        else
        {
            NoMore.enabled = true;
        }
    }

    public void NoMore_Click()
    {
        NoMore.enabled = false;
    }
    /********* buy **********/
    public void BuyButton_Click()
    {
        BuyCanvas.enabled = true;
    }

    public void No_Buy()
    {
        BuyCanvas.enabled = false;
    }

    /*********** End of Buy ***************/

    public void Free_CoinText()
    {
        // Shows the stored "GetCoins" value, refreshed from Update every frame.
        FreeCoin_Text.text = PlayerPrefs.GetInt("GetCoins").ToString();
    }
}
