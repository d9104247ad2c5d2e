using UnityEngine;

/// <summary>
/// The first scene's menu. On the first run it owns bike 0 and sets the prices and the free-coin
/// reward; once per visit it plays the menu music in place of the ride's.
/// </summary>
public class Splash : MonoBehaviour
{
    int[] Prices = { 500, 1000, 2000, 3500, 5000 };

    void Start()
    {
        if (PlayerPrefs.GetInt("0UnLock") == 0)
        {
            PlayerPrefs.SetInt("0UnLock", 1);
            for (int i = 1; i <= Prices.Length; i++)
            {
                PlayerPrefs.SetInt(i + "price", Prices[i - 1]);
            }
            PlayerPrefs.SetInt("GetCoins", 250);
        }
        if (PlayerPrefs.GetInt("OneTimeSound") == 0)
        {
            GameObject G = GameObject.Find("forSound");
            if (G)
            {
                BGSound B = G.GetComponent<BGSound>();
                B.playAreaStop();
                if (PlayerPrefs.GetInt("soundImage") != 1)
                {
                    B.bgPlay();
                }
            }
            PlayerPrefs.SetInt("OneTimeSound", 1);
        }
    }

    public void Play_Click()
    {
        Application.LoadLevel("ChooseBike");
    }

    public void Controller_Click(int n)
    {
        PlayerPrefs.SetInt("Controllerset", n);
    }
}
