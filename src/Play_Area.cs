/*
 * Runs the in-ride HUD and game flow: each frame it shows the coin total, the speed and a fuel
 * countdown, and it handles the pause, fuel, game-over, nitro, stunt and menu buttons. The active
 * bike is always looked up as RMCSmoothCamera.UserTruck indexed by the saved MyBike preference, so
 * that component must sit on this same object and the index must be valid. Pausing works by
 * setting Time.timeScale to 0; Resume, both refuel results and Game_overGive set it back to 1. Ad
 * requests go through the component on the Mobile_AD object and happen only when that object
 * exists.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class Play_Area : MonoBehaviour {

	public Canvas puase;
	public Text CoinBox;
	public Text Timer;
	/// <summary>
	/// Seconds of fuel left. It counts down in scaled time, so it stops while timeScale is 0, and
	/// it is refilled to 150 or 300.
	/// </summary>
	float TimerCounter = 100f;

	TimeSpan Ts;
	public Canvas FuelCanvas;
	/// <summary>
	/// Number of the last stunt clip played; clips are looked up by this number as a string.
	/// </summary>
	public int CurrentAnim;
	public Text SpeedText;
	public Button Gas;
	public Button Break;
	public Button Nitro;
	public GameObject LeftA;
	public GameObject RightA;
	public Canvas GameOver;
	public Canvas NoInternet;
	Vector3 BikePosition;

	void Start () 
	{
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
		Conttroller ();


		VolumeONOFF ();
		// Recorded once here so that Game_overGive can put the bike back at its starting point.
		BikePosition = gameObject.GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].transform.position;

		GameObject G = GameObject.Find ("Mobile_AD");

		if (G) {

			GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
			GM.HideBannerTop ();
			GM.ShowBannerAds ();
		}

		// Removes the AudioListener from the forSound object and adds one to this camera, so the
		// scene ends up with one listener on the camera.
		GameObject gameObj = GameObject.Find ("forSound");
		if (gameObj) {
			Destroy (gameObj.GetComponent<AudioListener> ());
			gameObject.AddComponent <AudioListener> ();		
		}
	}

	void Update () 
	{
		Timer_Display ();
			Meter ();
		// Refreshed every frame because Rotation_Car writes the coin total straight to
		// PlayerPrefs.
		CoinBox.text = PlayerPrefs.GetInt ("Total_Coin").ToString ();
	}
	public void VolumeONOFF()
	{
		// A soundImage value of 1 stops the play-area track, and any other value, including the
		// default 0 for a missing key, starts it; the background track is stopped in both cases.
		int MS = PlayerPrefs.GetInt ("soundImage");
		if (MS != 1) {

			GameObject G = GameObject.Find ("forSound");

			if (G) {
				
				BGSound B = G.GetComponent<BGSound> ();
				B.bgStop ();
				B.playAreaPlay ();
			}
		} else {
			GameObject G = GameObject.Find ("forSound");

			if (G) {
				
				BGSound B = G.GetComponent<BGSound> ();
				B.bgStop ();
				B.playAreaStop ();
			}
		}
	}
	public void musicOnOff()
	{
		
	
			// Flips sound1 between 0 and 1 and mirrors the new value into soundImage, so
			// VolumeONOFF reads the same state in the next scene.
			int MS =PlayerPrefs.GetInt("sound1");
			if(MS == 0)
			{
			GameObject G = GameObject.Find ("forSound");

			BGSound B = G.GetComponent<BGSound> ();
		    B.bgStop ();
		    B.playAreaStop ();
				PlayerPrefs.SetInt("sound1",1);
				PlayerPrefs.SetInt("allSound",1);
				PlayerPrefs.SetInt("soundImage",1);
			}
			else
			{
			GameObject G = GameObject.Find ("forSound");

			BGSound B = G.GetComponent<BGSound> ();
			B.bgStop ();
			B.playAreaPlay ();
				PlayerPrefs.SetInt("sound1",0);
				PlayerPrefs.SetInt("allSound",1);
				PlayerPrefs.SetInt("soundImage",0);
			}
	}
	public void Puase_Click()
	{
		puase.enabled = true;
		// Scaled time stops, which halts physics and the fuel countdown; AudioListener.volume is
		// global, so all audio is muted.
		Time.timeScale = 0;
		AudioListener.volume = 0;
	}
	public void Resume()
	{
		puase.enabled = false;
		Time.timeScale = 1;
		AudioListener.volume = 1;
	}
	public void Home_Click()
	{
		Application.LoadLevel ("Splash");
		// Time.timeScale and AudioListener.volume are global settings, so they are reset here or
		// the next scene would start paused and silent.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		PlayerPrefs.SetInt ("OneTimeSound",0);
		GameObject G = GameObject.Find ("Mobile_AD");

		if (G) {

			GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
			GM.Show_I ();
		}
		GameObject gameObj = GameObject.Find ("forSound");
		if (gameObj) {
			Destroy (gameObj.GetComponent<AudioListener> ());
			gameObject.AddComponent <AudioListener> ();		
		}
	}
	public void More_Game()
	{
		GameObject G = GameObject.Find ("Mobile_AD");

		if (G) {

			GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
			GM.MoreGames ();
		}
	}
	public void Restart_Click()
	{
		
		AudioListener.volume = 1;
		Application.LoadLevel ("Loding...");
	}
	void Timer_Display()
	{

		// Clamped at 0 so the countdown never goes negative. From the starting 100 s the display
		// reads 01:40, and it reaches 00:00 after 100 seconds of unpaused play.
		TimerCounter = Mathf.Max (0, TimerCounter - Time.deltaTime);

		Ts = TimeSpan.FromSeconds (TimerCounter);


		int Min = Ts.Minutes;
		int Sec = Ts.Seconds;


		// Minutes and Seconds are the components of the span, e.g. 150 s shows as 02:30 and 300 s
		// as 05:00.
		Timer.text = Min.ToString ("00")+":"+Sec.ToString ("00");


		// Casting to int opens the fuel canvas once less than a second remains, e.g. 0.7 s left
		// gives 0.
		if ((int)TimerCounter == 0) {

			Fuel_Canvas ();

		}
	}
	public void Stunt_Click()
	{
		Animation BikeAnimation = gameObject.GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponentInChildren<Animation> ();

		// A new stunt starts only after the current clip has finished. The counter runs 1 to 6 and
		// wraps from 7 back to 1, so from the initial 0 the first tap plays clip 1.
		if (!BikeAnimation.IsPlaying ("" + CurrentAnim)) {
			CurrentAnim++;
			if (CurrentAnim == 7)
			{
				CurrentAnim = 1;
			}
			BikeAnimation.Play ("" + CurrentAnim);
		}
		else
		{
			return;
		}
	}
	public void Refuel()
	{
		GameObject G = GameObject.Find ("Mobile_AD");

		if (G) {

			// DubolFuel records which reward was asked for (2 here, 1 in Dubol_Fuel), and it is
			// set only when the ad object exists.
			PlayerPrefs.SetInt ("DubolFuel", 2);
			GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
			GM.Show_R ();
		}


	}
	public void Dubol_Fuel()
	{
		GameObject G = GameObject.Find ("Mobile_AD");

		if (G) {

			PlayerPrefs.SetInt ("DubolFuel", 1);
			GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
			GM.Show_R ();
		}


	}
	public void DubolFuel_G()
	{
		FuelCanvas.enabled = false;
		Time.timeScale = 1;
		// Refills to 300 s, where Reful_G refills to 150 s; both hide the fuel canvas and unpause.
		TimerCounter = 300f;
	}
	public void Reful_G()
	{
		FuelCanvas.enabled = false;
		Time.timeScale = 1;
		TimerCounter = 150f;
	}
	public void Fuel_Canvas()
	{
		FuelCanvas.enabled = true;
		Time.timeScale = 0;
	}
	public void Meter()
	{
		// Speed is truncated toward zero before it is shown.
		SpeedText.text = ((int)gameObject.GetComponent<RMCSmoothCamera>().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().Speed).ToString ();
	}
	public void Boost_Click()
	{
		StartCoroutine ("Booster");
	}
	/// <summary>
	/// Disables the three drive buttons, sets the static Boost flag, raises EngineTorque to 8000
	/// and pushes the bike forward. After 5 s it restores the saved torque and re-enables gas and
	/// brake, and Nitro returns 10 s later. Both waits use scaled time, so a pause stretches them.
	/// </summary>
	IEnumerator Booster()
	{
		Gas.interactable = false;
		Break.interactable = false;
		Nitro.interactable = false;

		RMCRealisticMotorcycleController.Boost = true;
		// Stored as an int, so a fractional torque loses its fraction when it is restored.
		int OldTorque = (int)GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().EngineTorque;

		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().Booster.SetActive (true);
		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().EngineTorque = 8000;
		// ForceMode.Acceleration ignores the bike's mass and applies 1100 along the bike's forward
		// direction.
		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<Rigidbody> ().AddForce (GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].transform.forward * 1100, ForceMode.Acceleration);
		yield return new WaitForSeconds(5);
		RMCRealisticMotorcycleController.Boost = false;

		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().Booster.SetActive (false);
		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().EngineTorque = OldTorque;

		Gas.interactable = true;
		Break.interactable = true;

		yield return new WaitForSeconds(10);
		Nitro.interactable = true;
		StopCoroutine ("Booster");
	}
	public void Conttroller()
	{
		// A value of 0 shows the on-screen arrows and uses touch steering, 1 hides them and steers
		// by accelerometer, and any other value changes nothing.
		int cc = PlayerPrefs.GetInt ("Controllerset");

		if (cc == 0) {
			LeftA.SetActive (true);
			RightA.SetActive (true);
			GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().mobilecontroller = true;
			GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().useAccelerometerForSteer = false;
		} else if (cc == 1) {
			LeftA.SetActive (false);
			RightA.SetActive (false);
			GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().mobilecontroller = true;
			GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].GetComponent<RMCRealisticMotorcycleController> ().useAccelerometerForSteer = true;
		}
	}
	public void Game_Over()
	{
		GameOver.enabled = true;
		Time.timeScale = 0;
	}
	public void watch_Video()
	{
		StartCoroutine ("CheckInternetConnection");
	}
	IEnumerator CheckInternetConnection()


	{
		// Connectivity is judged by whether the web request completes without error; yielding on
		// WWW waits until the download ends.
		WWW www = new WWW("http://google.com");
		yield return www;
		if (www.error == null) 
		{
			// GameOver is set to 1 before the ad is shown; without a connection the NoInternet
			// canvas appears instead, and OkNointer closes it.
			PlayerPrefs.SetInt ("GameOver", 1);
			GameObject G = GameObject.Find ("Mobile_AD");

			if (G) {

				GoogleMobileAdsDemoScript GM = G.GetComponent<GoogleMobileAdsDemoScript> ();
				GM.Show_R ();
			}
		}
		else
		{
			NoInternet.enabled = true;
		}
		StopCoroutine ("CheckInternetConnection");
	}
	public void OkNointer()
	{
		NoInternet.enabled = false;
	}
	public void Game_overGive()
	{
		GameOver.enabled = false;
		Time.timeScale = 1;
		// Puts the bike back at the position recorded in Start, not where the game ended.
		GetComponent<RMCSmoothCamera> ().UserTruck [PlayerPrefs.GetInt ("MyBike")].transform.position = BikePosition;
	}
}
