/*
 * Chase camera for the chosen bike. Start activates only the UserTruck entry at the saved MyBike
 * index, makes it the target and turns off that bike's child camera. FixedUpdate picks the heading
 * to follow, and LateUpdate eases the yaw and height toward it and sets the camera back by
 * distance along that heading.
 */
using UnityEngine;

public class RMCSmoothCamera : MonoBehaviour {
	public Transform target;
	private Vector3 rotationVector ;
	public float distance = 5.0f;
	public float height = 2.0f;
	public float heightDamping= 5.0f;
	public float rotationDamping= 2.0f;
	/// <summary>
	/// View state for CameraClick: 0 sets height 3.2 and distance 5, then moves to 1; 1 enables the
	/// bike's child camera and moves to 2; 2 disables it, sets height 1.5 and distance 3.2, and
	/// returns to 0.
	/// </summary>
	public int cc;
	public GameObject[] UserTruck;

	// Use this for initialization
	public void Start () {
		int bikeIndex = PlayerPrefs.GetInt("MyBike");
		foreach (GameObject Bike in UserTruck) 
		{
			Bike.SetActive(false);
		}
		UserTruck [bikeIndex].SetActive (true);
		target = UserTruck [bikeIndex].transform;
		transform.position = target.position;
		if (target.GetComponentInChildren<Camera>()) {
			target.GetComponentInChildren<Camera>().enabled = false;
		}
	}
	
	void ClickSound()
	{
		int MS = PlayerPrefs.GetInt("sound2");
		// A sound2 value of 1 silences click sounds.
		if (MS != 1) {
			GameObject gameObj = GameObject.Find ("forSound");
			if (gameObj) {
				gameObj.GetComponent<BGSound> ().BTEffect ();
			}
		}
	}
	public void CameraClick()
	{
		ClickSound ();
		if (cc == 0) {
			height = 3.2f;
			distance = 5.0f;
			cc = 1;
			if (target.GetComponentInChildren<Camera>()) {
				target.GetComponentInChildren<Camera>().enabled = false;
			}
		}
		else if (cc == 1) {
			cc = 2;
			if (target.GetComponentInChildren<Camera>()) {
				target.GetComponentInChildren<Camera>().enabled = true;
			}
		}
		else if(cc == 2)
		{
			if (target.GetComponentInChildren<Camera>()) {
				target.GetComponentInChildren<Camera>().enabled = false;
			}
			height = 1.5f;
			distance = 3.2f;
			cc = 0;
		}
	}

	void FixedUpdate()
	{
		if ( target ) {
			// A local z velocity below -0.5 means the bike is rolling backward, so the heading
			// flips 180 degrees and the camera views it from the front.
			if(target.InverseTransformDirection(target.GetComponent<Rigidbody>().velocity).z < -0.5f)
			{
				rotationVector.y = target.eulerAngles.y + 180F;
			}
			else 
			{
				rotationVector.y = target.eulerAngles.y;
			}
		}
	}
	void LateUpdate ()
	{
		if (!target){
			return;
		}
		float wantedRotationAngle = rotationVector.y;
		float wantedHeight = target.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y ;
		// Damping times deltaTime is the fraction moved per frame, e.g. 2 × 0.02 closes 4% of the
		// remaining angle.
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		transform.position = target.position;
		transform.position =  new Vector3(transform.position.x, currentHeight, transform.position.z);
		transform.position -= currentRotation * Vector3.forward * distance;
		transform.LookAt(target);
	}
}
