/*
 * Holds references to the gas, brake, left and right button objects.
 */
using UnityEngine;

public class RCCMobileButtons : MonoBehaviour {

	public GameObject gasButton ;
	public GameObject brakeButton ;
	public GameObject leftButton;
	public GameObject rightButton;

}
