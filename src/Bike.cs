/*
 * On trigger contact, a Water-tagged collider ends the game through the Play_Area on the main
 * camera, and a Coin-tagged collider is passed to its Rotation_Car for pickup.
 */
using UnityEngine;

public class Bike : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Water") 
		{
			Debug.Log("tag");
			GameObject game_obj = GameObject.FindGameObjectWithTag ("MainCamera");
			if (game_obj) 
			{
				Play_Area P = game_obj.GetComponent<Play_Area> ();
				P.Game_Over ();
			}
		}
		if (other.gameObject.tag == "Coin")
		{
			other.GetComponent<Rotation_Car> ().TriggerEnter ();
		}
	}
}
