/*
 * Prepares waypointSubs components for a route section. In Array mode every active child becomes a
 * candidate waypoint, and in Normal mode this object itself does. Each one gets a waypointSubs if
 * it lacks one and inherits prefabSelect from the nearest demoWaypoint above when that is unset.
 * Its two marker children are then re-read through reChange. transforms is rebuilt on every call
 * and lists exactly those objects.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class waypointTyper : MonoBehaviour {
    public enum typer{
        Array = 0,
        Normal = 1,
    }
    public typer waypoinType;
    public int waypointNumber;
    public List<Transform> transforms;
    
    public Transform wayPointTransform;
    


    public void ReChange()
    {
        if(waypoinType == typer.Array)
        {
            transforms = new List<Transform>();
            foreach(Transform each in transform)
            {
             
                // Inactive children are skipped and left out of transforms.
                if(each.gameObject.activeSelf){
                transforms.Add(each);
                if(each.GetComponent<waypointSubs>() == null)
                    each.gameObject.AddComponent<waypointSubs>();
                 if(each.GetComponent<waypointSubs>().prefabSelect == null)
                each.GetComponent<waypointSubs>().prefabSelect = transform.GetComponentInParent<demoWaypoint>().prefabSelect;

                each.GetComponent<waypointSubs>().reChange();
                }

            }
        }
        else if(waypoinType == typer.Normal)
        {
            transforms = new List<Transform>();

            if(transform.gameObject.activeSelf)
            {
                transforms.Add(transform);
                
                if(transform.GetComponent<waypointSubs>() == null)
                    transform.gameObject.AddComponent<waypointSubs>();
                if(transform.GetComponent<waypointSubs>().prefabSelect == null)
                transform.GetComponent<waypointSubs>().prefabSelect = transform.GetComponentInParent<demoWaypoint>().prefabSelect;

                
                transform.GetComponent<waypointSubs>().reChange();
                
            }
            
        }
    }
    public void errorMessager()
    {
        // Reports waypointNumber through Debug.LogError.
        Debug.LogError("Hatalı wapointNumber = "+waypointNumber);
    }


   
}
