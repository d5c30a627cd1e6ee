/*
 * Places one checkpoint prefab at a random spot between two child markers, then recursively asks
 * one of the next waypoints to do the same. Each choice is recorded in the demoWaypoint_Selecter's
 * checkPointList and currentLevelPointer. The chain stops through finishHim when checkPointList
 * reaches waypointCount or when a waypoint has no successors. Along the way, Timer or Damage
 * reward prefabs may be spawned, with this code adding at most one of each type to the shared
 * rewardList. reChange must have run first so that startPoint and endPoint are set. Because this
 * also runs in edit mode, removal uses DestroyImmediate when not playing.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode()]
public class waypointSubs: MonoBehaviour {
    public enum Direction {
        Left = 0,
        Right = 1,
        FlatLeft = 2,
        FlatRight = 3,
        Flat = 4,
        Center = 5,
    }

    public Transform startPoint;
    public Transform endPoint;
    public Transform nowPrefab;
    public Transform prefabSelect;
    public Direction waypointDirection;
    /// <summary>
    /// Candidates for the following checkpoint; an empty list marks the end of the route.
    /// </summary>
    public List<waypointSubs> nextWaypoint;
    public demoWaypoint_Selecter selecterTransform;
    [HideInInspector]
    public List<waypointSubs> oldWaypoint;
    /// <summary>
    /// With -1 a random successor is picked and recorded; any other value forces that index and
    /// records nothing.
    /// </summary>
    public int prefabTemps = -1;
    [HideInInspector]
    public int abc;
  
	void Awake () {
		if(selecterTransform == null)
        {
            selecterTransform = transform.GetComponentInParent<demoWaypoint_Selecter>();
            

        }
       

	}

     public void reChange()
    {
        GetTransforms();
        
        
    }

    /// <summary>
    /// Child 0 and child 1 are used as the range markers, so their order in the hierarchy matters.
    /// </summary>
    void GetTransforms()
    {
        startPoint = transform.GetChild(0);
        endPoint = transform.GetChild(1);
    }
    /// <summary>
    /// Starts from startPoint's local position and randomizes only the axes where endPoint's local
    /// coordinate is non-zero, drawing between the two markers' values on that axis. For example,
    /// start (2,0,5) and end (-3,0,0) give x between -3 and 2, y of 0, and z kept at 5.
    /// </summary>
    Vector3 getRandomLocation()
    {
        float minRange, maxRange;
        Vector3 nowLoc;
        nowLoc.x = startPoint.localPosition.x;
        nowLoc.y = startPoint.localPosition.y;
        nowLoc.z = startPoint.localPosition.z;

        if (endPoint.localPosition.x != 0)
        {
            if (startPoint.localPosition.x > endPoint.localPosition.x)
            {
                minRange = endPoint.localPosition.x;
                maxRange = startPoint.localPosition.x;
            }
            else
            {
                minRange = startPoint.localPosition.x;
                maxRange = endPoint.localPosition.x;
            }

            nowLoc.x = Random.Range(minRange, maxRange);

        }
        if (endPoint.localPosition.y != 0)
        {
            if (startPoint.localPosition.y > endPoint.localPosition.y)
            {
                minRange = endPoint.localPosition.y;
                maxRange = startPoint.localPosition.y;
            }
            else
            {
                minRange = startPoint.localPosition.y;
                maxRange = endPoint.localPosition.y;
            }

            nowLoc.y = Random.Range(minRange, maxRange);
         
         
        }
        if (endPoint.localPosition.z != 0)
        {
            if (startPoint.localPosition.z > endPoint.localPosition.z)
            {
                minRange = endPoint.localPosition.z;
                maxRange = startPoint.localPosition.z;
            }
            else
            {
                minRange = startPoint.localPosition.z;
                maxRange = endPoint.localPosition.z;
            }
            nowLoc.z = Random.Range(minRange, maxRange);
        }
        
        return nowLoc;
    }
    public void generatePrefab(bool searchNexter = false)
    {
       
        // A call made at the limit spawns nothing and only finishes the route.
        if (selecterTransform.checkPointList.Count == selecterTransform.waypointCount)
        {
            selecterTransform.finishHim();
            return;
        }

        Vector3 location = getRandomLocation();
        // Removes this waypoint's previous checkpoint, so repeated generation leaves one
        // checkpoint here.
        if (nowPrefab != null)
        {
            if (Application.isPlaying)
            {
                DontDestroyOnLoad(nowPrefab.gameObject);
                Destroy(nowPrefab.gameObject);
            }
            else
            {
                // Destroy cannot be used outside play mode, so the object is removed at once
                // instead.
                DestroyImmediate(nowPrefab.gameObject);
            }
        }
        // The prefab is spawned at the origin and then parented, so the localPosition below is
        // relative to this waypoint.
        Transform nowTransform = Instantiate(prefabSelect, new Vector3(0, 0, 0), Quaternion.identity) as Transform;
        nowTransform.transform.name = "CheckpointLoc" + transform.name;
        nowTransform.transform.parent = transform;
        // The height is fixed at 0.4 whatever the markers' y values are.
        location.y = .4f;
        nowTransform.transform.localPosition = location;
        nowPrefab = nowTransform;

        // A Normal typer sits on this object and an Array typer on its parent; either way, its
        // wayPointTransform follows the newest checkpoint.
        if (transform.GetComponent<waypointTyper>() == null)
            GetComponentInParent<waypointTyper>().wayPointTransform = nowPrefab;
        else
            transform.GetComponent<waypointTyper>().wayPointTransform = nowPrefab;

        //rewardGenerate
        if (nextWaypoint.Count > 0 && transform.name != "1")
        {
            generateRewards();
        }
        // Added before the recursion below, so the next waypoint's limit check counts this
        // checkpoint.
        selecterTransform.checkPointList.Add(nowPrefab);



        prefsDetail newDetail = null;
        if (nextWaypoint.Count > 0)
        {
            if (prefabTemps == -1)
            {
                int nextIndex = Random.Range(0, nextWaypoint.Count);
                nextWaypoint[nextIndex].generatePrefab();
                newDetail = new prefsDetail();

                // GetComponentInParent also checks this object. The record's name comes from the
                // typer's parent when a typer exists, otherwise from this object.
                newDetail.WaypointName = transform.GetComponentInParent<waypointTyper>() != null ? transform.GetComponentInParent<waypointTyper>().transform.parent.name : transform.name;
                newDetail.Number = nextIndex;
                selecterTransform.currentLevelPointer.Add(newDetail);
            }
            else
                nextWaypoint[prefabTemps].generatePrefab();
        }
        else
        {
            // End of the route: it is recorded with Number -1 before finishHim runs.
            newDetail = new prefsDetail();
            newDetail.WaypointName = transform.GetComponentInParent<waypointTyper>() != null ? transform.GetComponentInParent<waypointTyper>().transform.parent.name : transform.name;
            newDetail.Number = -1;
            selecterTransform.currentLevelPointer.Add(newDetail);

            selecterTransform.finishHim();
        }
    }

    public void generateRewards()
    {
        // Random.value below 0.2 gives about a one-in-five chance per call of trying to place a
        // reward.
        float rewardChance = Random.value;
        if (rewardChance < 0.2f)
        {
            float temSayi2 = Random.value;

            if (temSayi2 < 0.8f)
            {
                damageOrTimer();

            }
            else
            {
                damageOrTimer();

            }
        }
    }

    void damageOrTimer()
    {

        prefabDetail hasPrefabDetail = null;
        // Integer Random.Range excludes the maximum, so rewardType is 1 or 2. A 1 selects Timer
        // with rewardPrefabs[0]; a 2 keeps Damage with rewardPrefabs[1].
        int rewardType = Random.Range(1, 3);
        string detailName = "Damage";
        Transform tempPrefab = selecterTransform.rewardPrefabs[1];
        if (rewardType == 1)
        {
            detailName = "Timer";
            tempPrefab = selecterTransform.rewardPrefabs[0];
        }

        // If the chosen type already exists in rewardList, the other type is tried. If both exist,
        // nothing is spawned.
        hasPrefabDetail = findTyper(detailName);

        if (hasPrefabDetail == null)
        {
            hasPrefabDetail = new prefabDetail();
            hasPrefabDetail.myType = detailName;
            hasPrefabDetail.rewardItem = createPrefab(detailName, tempPrefab);
            selecterTransform.rewardList.Add(hasPrefabDetail);
        }
        else
        {
            if (detailName == "Timer")
            {
                detailName = "Damage";
                tempPrefab = selecterTransform.rewardPrefabs[1];
            }
            else
            {
                detailName = "Timer";
                tempPrefab = selecterTransform.rewardPrefabs[0];
            }
           
            hasPrefabDetail = findTyper(detailName);
            if (hasPrefabDetail == null)
            {
                    hasPrefabDetail = new prefabDetail();
                    hasPrefabDetail.myType = detailName;
                    hasPrefabDetail.rewardItem = createPrefab(detailName, tempPrefab);
                    selecterTransform.rewardList.Add(hasPrefabDetail);


            }
        }
        
     }

    /// <summary>
    /// Keeps the prefab's own rotation and places it at a random spot between the markers at local
    /// height 1.2, above the checkpoint's 0.4.
    /// </summary>
    Transform createPrefab(string rewardName, Transform prefab)
    {
        Vector3 location = getRandomLocation();


        Transform nowTransform = Instantiate(prefab, new Vector3(0, 0, 0), prefab.rotation) as Transform;
        nowTransform.transform.name = rewardName;

        nowTransform.transform.parent = transform;
        location.y = 1.2f;

        nowTransform.transform.localPosition = location;

        return nowTransform;

    }

    /// <summary>
    /// List.Find gives the first reward of that type, or null when none exists.
    /// </summary>
    prefabDetail findTyper(string typeName)
    {
        return selecterTransform.rewardList.Find(ni => ni.myType == typeName);
    }

    /// <summary>
    /// Removes only this waypoint's checkpoint; rewards and the selecter's lists are left
    /// unchanged.
    /// </summary>
    public void clearAll()
    {
        if (nowPrefab != null)
        {
            if (Application.isPlaying)
            {
                DontDestroyOnLoad(nowPrefab.gameObject);
                Destroy(nowPrefab.gameObject);
            }
            else
            {
                DestroyImmediate(nowPrefab.gameObject);
            }
        }
    }
}
