/*
 * Spins a coin in place and handles its pickup: TriggerEnter hides the coin, disables its
 * collider, adds 10 to the saved Total_Coin, plays a coin sound and restores the coin after 50
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Rotation_Car : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 0, Time.deltaTime * 50.0f);
	}
	public void TriggerEnter()
	{
		Debug.Log (tag);

		GetComponent<BoxCollider> ().enabled = false;
		GetComponent<MeshRenderer> ().enabled = false;
		PlayerPrefs.SetInt ("Total_Coin", PlayerPrefs.GetInt ("Total_Coin") + 10);

		GameObject gameObj = GameObject.Find ("forSound");

		if (gameObj) {
			BGSound b = gameObj.GetComponent<BGSound> ();
			b.Coin_S ();
		}
			
		StartCoroutine("CoinOn");
	}
	IEnumerator CoinOn()
	{
		// This is scaled time, so a pause lengthens the wait.
		yield return new WaitForSeconds (50f);

		GetComponent<BoxCollider> ().enabled = true;
		GetComponent<MeshRenderer> ().enabled = true;
		StopCoroutine("CoinOn");
	}
}
