/*
 * Keeps one persistent audio holder across scene loads and exposes play and stop calls for its
 * background, area and effect sources.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    public AudioSource BackGroundSound;
    public AudioSource BTSound;
    public AudioSource playarea1;
    public AudioSource ManHit;
    public AudioSource GirlHit;
    public AudioSource Coin;

    static BGSound instance = null;

    /// <summary>
    /// Null until some BGSound has run Awake.
    /// </summary>
    public static BGSound Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // A second copy, such as one in a reloaded scene, is destroyed so Instance keeps pointing
        // at the first.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;

        }
        DontDestroyOnLoad(this.gameObject);
    }


    public void bgPlay()
    {
        BackGroundSound.Play();
    }
    public void bgStop()
    {
        BackGroundSound.Stop();
    }

    public void playAreaPlay()
    {
        playarea1.Play();
    }
    public void playAreaStop()
    {
        playarea1.Stop();
    }

    public void BTEffect()
    {
        BTSound.Play();
    }

    public void Coin_S()
    {
        Coin.Play();
    }

}
