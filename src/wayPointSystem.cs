/*
 * Collects this object's children, in hierarchy order, as the waypoint list. The list is kept both
 * in a static list shared by all instances and in instance lists, and each child's playDisabler is
 * numbered. The last waypoint's particles are tinted with finishColor, and transformOk is raised
 * once the list is ready. Start resets this shared state, so GetTransforms must run after it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class wayPointSystem : MonoBehaviour
{
    public List<Transform> transforms2 = new List<Transform>();
    public List<Transform> acc = new List<Transform>();

    Vector3 firstPoint;
    float distance;

    public Transform TEMPtrans;int TEMPindex;
    public static int totalTransforms = 0;
    public static List<Transform> transforms = new List<Transform>();

    public static bool transformOk = false;

    Vector3 currentPos, lastPos;

    public Font myFont;

    public Color finishColor;


    void Start()
    {
        transformOk = false;
        transforms.Clear();
        acc.Clear();
    }

    public void GetTransforms()
    {
        transforms.Clear();
        acc.Clear();
        transforms = new List<Transform>();
        int i = 0;
        foreach (Transform child in transform)
        {
            transforms.Add(child);
            acc.Add(child);
            child.GetComponent<playDisabler>().wayPointNumber = i;
            i++;
        }

        // Needs at least one child; with none, i stays 0 and acc[-1] throws.
        var finalWaypoint = acc[i - 1];
        foreach (ParticleSystem fp in finalWaypoint.GetComponentsInChildren<ParticleSystem>())
        {
            fp.startColor = finishColor;
        }

        totalTransforms = transforms.Count;
        // transforms2 refers to the same list object as the static field; the next GetTransforms
        // clears that object before replacing it.
        transforms2 = transforms;
        transformOk = true;
    }
}
