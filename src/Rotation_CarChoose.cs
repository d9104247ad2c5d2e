/*
 * Spins this object about its y axis at 15 degrees per second.
 */
using UnityEngine;

public class Rotation_CarChoose : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {
        transform.Rotate(0, Time.deltaTime * 15, 0);
    }
}
