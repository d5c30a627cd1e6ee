/*
 * Setting emrecik makes the attached TSTrafficAI receive OnTurnLeft(true) once on the next frame,
 * after which the flag clears itself.
 */
using UnityEngine;
public class changeLane : MonoBehaviour
{
    public TSTrafficAI gel;
    public bool emrecik = false;

    private void Awake()
    {
        gel = GetComponent<TSTrafficAI>();
    }
    void Update()
    {
        if (emrecik == true)
        {
            gel.OnTurnLeft(true);
            emrecik = false;
        }
    }
}
