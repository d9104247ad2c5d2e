/*
 * Draws editor gizmos for a waypoint group: lines between its nested child transforms in hierarchy
 * order, the same order in which AI_Car.GetPath gathers them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Resetpoints : MonoBehaviour
{
    /***** Declaration ****/
    private List<Transform> path; //For Get All Object
    private Color rayColor = Color.white;

    /*Draw Gizom Spher and Ray Here*/
    void OnDrawGizmos()
    {
        Gizmos.color = rayColor;
        Transform[] pathTransforms = GetComponentsInChildren<Transform>();
        path = new List<Transform>();

        for (int i = 0; i < pathTransforms.Length; i++)
        {
            if (pathTransforms[i] != transform)
            {
                path.Add(pathTransforms[i]);
            }
        }

        // The first child gets no sphere, and no line closes the loop from the last child back to
        // the first, though AI_Car wraps there.
        for (int i = 0; i < path.Count; i++)
        {
            Vector3 position = path[i].position;
            if (i > 0)
            {
                Vector3 previous = path[i - 1].position;
                Gizmos.DrawLine(previous, position);
                Gizmos.DrawWireSphere(position, 0.3f);
            }
        }
    }
}
