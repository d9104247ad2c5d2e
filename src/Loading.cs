/*
 * Loads the PlayArea scene in the background while a bar and a percent text count up, then lets
 * the scene activate once the count reaches 100.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class Loading : MonoBehaviour
{

    public Image LevelSCR;
    private AsyncOperation sceneLoad;
    private float COUNTER = 0.0f;
    public Text countertxt;
    void Start()
    {
        // WaitForSeconds runs on scaled time, so a timeScale of 0 left from an earlier scene would
        // freeze the counter.
        Time.timeScale = 1.0f;
        sceneLoad = Application.LoadLevelAsync("PlayArea");
        // Holds the loaded scene back until the counter finishes, even if loading ends sooner.
        sceneLoad.allowSceneActivation = false;
        StartCoroutine("StartCounter");
        GameObject getObject = GameObject.Find("Mobile_AD");
        if (getObject)
        {
            GoogleMobileAdsDemoScript Adshide = getObject.GetComponent<GoogleMobileAdsDemoScript>();
            Adshide.HideBannerTop();
            Adshide.HideBannerAds();
        }
    }

    IEnumerator StartCounter()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            COUNTER++;

            // A COUNTER of 37 gives a fill of 0.37 and the text "37%".
            LevelSCR.fillAmount = COUNTER / 100;
            countertxt.text = COUNTER + "%";

            if (COUNTER >= 100)
            {
                StopCoroutine("StartCounter");
                sceneLoad.allowSceneActivation = true;
            }
        }
    }

}
