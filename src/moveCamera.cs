/*
 * Runs a pre-game tour in which this object, moved by a NavMeshAgent, drives through the waypoints
 * of wayPointSystem, then hands play to otherCamera. None of the tour runs when MadLevel.arguments
 * equals "FreeModeActive"; in that case Start schedules startGameFree instead. OnEnable caches the
 * Controller-tagged objects and tunes the agent, and Start hides those objects. Update picks the
 * first waypoint once wayPointSystem.transformOk is set and scales the agent's speed by heading,
 * and LateUpdate advances nowTransform when a linecast reaches the target. startGame requires the
 * static camActive flag; both start methods clear it and cameraActive, set RotateToPoint's
 * statics, reactivate the cached controllers and disable this object.
 */
using UnityEngine;
using UnityEngine.UI;

//StartCamera
public class moveCamera : MonoBehaviour
{
    public Transform target;
    private NavMeshAgent agent;
    /// <summary>
    /// Index into wayPointSystem.transforms of the current target; reaching
    /// wayPointSystem.totalTransforms ends the tour.
    /// </summary>
    public int nowTransform;
    [Tooltip("Targeted Object Raycast")]
    public LayerMask maskMe;

    /// <summary>
    /// moveSpeed as it was when OnEnable configured the agent; LateUpdate restores moveSpeed to it
    /// or to a quarter of it.
    /// </summary>
    private float baseSpeed;
    /// <summary>
    /// Largest linecast hit distance at which the target counts as reached.
    /// </summary>
    public float distance = 20.0f;
    public float moveDistance = 20.0f;
    public float moveSpeed = 20.0f;
    [Tooltip("Turn Right Image")]
    public RectTransform turnRight;
    [Tooltip("Spawner Object")]
    public Transform spawner;
    public Transform volumer;
    public GameObject showerCar;
    [Tooltip("Blank Game Start Time")]
    public int startTime = 60;
    /// <summary>
    /// Per-instance switch: Update picks a first target and LateUpdate advances waypoints only
    /// while it is true, and both start methods clear it.
    /// </summary>
    public bool cameraActive;
    float oldTime = 0.0f;
    [Tooltip("Main Camera")]
    public Camera otherCamera;
    /// <summary>
    /// Shared across instances; it is raised once wayPointSystem.transformOk holds, and startGame
    /// requires it.
    /// </summary>
    public static bool camActive = false;
    public RectTransform waypointText;
    [Tooltip("Start Canvas")]
    public RectTransform startButtons;

    /// <summary>
    /// Controller-tagged objects found in OnEnable, kept so they can be switched back on after
    /// Start hides them.
    /// </summary>
    private GameObject[] controller;

    void LateUpdate()
    {
        if(camActive && cameraActive && MadLevelManager.MadLevel.arguments != "FreeModeActive")
        {

            RaycastHit hit;
            // hit stays default when nothing on maskMe lies between this object and the target, so
            // hit.transform is null in that case.
            Physics.Linecast(transform.position, target.position, out hit, maskMe);

            
            // The waypoint counts as reached only when the first masked collider on the line is
            // within distance and carries the target's name, so a nearer obstacle or a farther
            // target does not advance the tour.
            if (hit.transform != null && distance >= hit.distance)
                if (hit.transform.name == target.name)
                {
                    nowTransform++;
                    // After the last waypoint the start-button animator runs and swagRunner is
                    // reset; target is not replaced, so the agent keeps its last destination.
                    if (nowTransform >= wayPointSystem.totalTransforms)
                    {
                        startButtons.GetComponent<Animator>().SetBool("Run", true);
                        startButtons.GetComponentInChildren<swagRunner>().yesButton = false;
                        startButtons.GetComponentInChildren<swagRunner>().firstTime = true;
                        swagRunner.gotHit = false;
                        waypointText.GetComponent<Text>().text = mainLang.gL("finishLocation", "Finish Location..!");
                        return;
                    }

                    // Deactivating the passed waypoint removes its collider, so it no longer lies
                    // on later linecasts toward the next target.
                    target.gameObject.SetActive(false);
                    target = wayPointSystem.transforms[nowTransform];
                    agent.Stop();
                    waypointText.GetComponent<Text>().text = mainLang.gL("checkpointWay", "xx Checkpoint way..!").Replace("xx", target.name);
                    agent.SetDestination(target.position);
                    agent.Resume();
                }

            // The target is lifted to this object's height before conversion to local space, so
            // only the horizontal offset affects the angle.
            Vector3 localTarget = this.transform.InverseTransformPoint(new Vector3(target.position.x, this.transform.position.y, target.position.z));

            // Sideways share of the direction: 0 straight ahead and near ±1 directly to a side.
            // Example: local (1, 0, 1) gives 1 / 1.414 ≈ 0.707.
            float angle = localTarget.x / localTarget.magnitude;

            // Below 0.7 the full base speed applies; 0.707 from the example falls to the else
            // branch, so a base of 20 becomes 5. changeSpeed turns moveSpeed into the agent's
            // speed each Update.
            if (Mathf.Abs(angle) < 0.7f)
            {
                moveSpeed = baseSpeed;
            }
            else if (Mathf.Abs(angle) < -0.7f)
            {
                moveSpeed = baseSpeed;
            }
            else
                moveSpeed = baseSpeed / 4;

        }

    }

    void Update()
    {
        if(MadLevelManager.MadLevel.arguments != "FreeModeActive")
        {
            if(wayPointSystem.transformOk)
            {
                
                    // Raising the static flag lets startGame proceed.
                    camActive = true;
                if(cameraActive)
                {
                    // Runs only while target is unassigned, so the first waypoint is chosen once;
                    // later targets come from LateUpdate or retryCheckpoints.
                    if (target == null && wayPointSystem.totalTransforms > 0)
                {
                    nowTransform = 0;
                    target = wayPointSystem.transforms[nowTransform];
                    waypointText.GetComponent<Text>().text = mainLang.gL("checkpointWay", "xx Checkpoint way..!").Replace("xx", target.name);
                    agent.SetDestination(target.position);
                    agent.Resume();
                }
                }
                else
                {
                    // With cameraActive off, the early return also skips changeSpeed.
                    return;
                }
                
            }
            else
            {
                return;
            }
            changeSpeed();
        }
    }

    private void changeSpeed()
    {
        // Angle in degrees, 0 to 180, between this object's facing and the direction to the
        // agent's next path corner.
        float forwardAng = Vector3.Angle(transform.forward, agent.steeringTarget - transform.position);
        // Falls linearly from 1 at 0° to 0.1 at 180°. At 90° it is 1 − 0.9 × 0.5 = 0.55, so a
        // moveSpeed of 20 gives an agent speed of 11.
        float multiplier = 1.0f - 0.9f * (forwardAng / 180.0f);

        agent.speed = moveSpeed * multiplier;
    }

    void OnEnable()
    {
        // OnEnable runs before Start, so the array exists when Start hides these objects.
        // FindGameObjectsWithTag returns only active objects, so this cached array is the only
        // handle left once they are inactive.
        controller = GameObject.FindGameObjectsWithTag("Controller");

        if(MadLevelManager.MadLevel.arguments != "FreeModeActive")
        {
            volumer.gameObject.SetActive(true);
            startButtons.gameObject.SetActive(true);
            showerCar.SetActive(true);

            agent = this.gameObject.GetComponent<NavMeshAgent>();
            agent.angularSpeed = 120.0f;
            // Acceleration scales with moveSpeed: 20 gives 44.
            agent.acceleration = moveSpeed * 2.2f;
            agent.speed = moveSpeed;
            agent.avoidancePriority = 50;
            // baseSpeed keeps this starting moveSpeed so LateUpdate can restore it after slowing
            // for turns.
            baseSpeed = moveSpeed;
            agent.updatePosition = true;
        }
        
        
    }
    void Start()
    {
        // Hides the player controls while the tour or start screen is shown; startGame and
        // startGameFree switch them back on.
        foreach (GameObject controllerObject in controller)
        {
            controllerObject.SetActive(false);
            controllerObject.SetActive(false);
        }
        if(wayPointSystem.transformOk)
        {
                camActive = true;
            startButtons.gameObject.SetActive(true);
            showerCar.SetActive(true);
        }
        // Free mode hides the start UI and starts play after 0.05 s through Invoke, which finds
        // the method by the name string.
        if (MadLevelManager.MadLevel.arguments == "FreeModeActive")
        {
                camActive = false;
            volumer.gameObject.SetActive(true);
            showerCar.SetActive(false);
            startButtons.GetComponent<Canvas>().enabled = false;
            startButtons.gameObject.SetActive(false);
            Invoke("startGameFree", 0.05f);
        }

        // skipMore is set by notShowMore. While skipMoreCount is at most 5, the intro is skipped,
        // the count rises and startGame runs after 0.1 s. Counting from 0 that gives six skipped
        // starts; on the seventh the count is 6, so the start screen returns and both keys are
        // deleted.
        if (PlayerPrefs.HasKey("skipMore"))
        {
            if (PlayerPrefs.GetInt("skipMoreCount") <= 5)
            {
                showerCar.SetActive(false);
                startButtons.GetComponent<Canvas>().enabled = false;
                startButtons.gameObject.SetActive(false);
                int skipCount = PlayerPrefs.GetInt("skipMoreCount");
                skipCount++;
                PlayerPrefs.SetInt("skipMoreCount", skipCount);
                Invoke("startGame", 0.1f);
            }
            else
            {
                startButtons.gameObject.SetActive(true);
                showerCar.SetActive(true);
                PlayerPrefs.DeleteKey("skipMore");
                PlayerPrefs.DeleteKey("skipMoreCount");
            }
        }

        // The spawner is attached to the chosen car at its local origin with no rotation, so it
        // follows the car.
        spawner.SetParent(InGameCarChooser.selectedCar.transform);
        spawner.localPosition = Vector3.zero;
        spawner.localRotation = Quaternion.Euler(Vector3.zero);
        spawner.gameObject.SetActive(true);

    }

    public void startGame()
    {
        // Without camActive the call does nothing, so the start screen stays until the waypoint
        // system is ready.
        if(camActive)
        {

            // otherCamera becomes the main camera and is drawn over this object's child camera by
            // depth.
            otherCamera.tag = "MainCamera";
            otherCamera.depth = 0;
            transform.GetComponentInChildren<Camera>().depth = -1;

            // The tour's waypoint markers are hidden, and RotateToPoint is pointed at the first
            // one.
            foreach (Transform trans in wayPointSystem.transforms)
                trans.gameObject.SetActive(false);

            RotateToPoint.targetChange(wayPointSystem.transforms[0]);

            // Unlimited time needs both the unTime preference at 1 and free mode; otherwise the
            // level arguments give the time.
            if (PlayerPrefs.HasKey("unTime") && PlayerPrefs.GetInt("unTime") == 1 && MadLevelManager.MadLevel.arguments == "FreeModeActive")
                startTime = 999999;
            else
            {
                // An argument such as "time:45" parses to 45. If what remains is not a number,
                // TryParse sets startTime to 0.
                int.TryParse(MadLevelManager.MadLevel.arguments.Replace("time:", string.Empty), out startTime);
            }

            // Zero or negative falls back to 60, and then 2 is added, so "time:45" gives 47 and a
            // failed parse gives 62.
            if (startTime <= 0)
                startTime = 60;

            startTime = startTime + 2;

            RotateToPoint.timeLeft = startTime;

            RotateToPoint.gameStart = true;
            RotateToPoint.freeMode = false;
            // Clearing both flags stops the touring in Update and LateUpdate; deactivating this
            // object below stops them as well.
            camActive = false;
            cameraActive = false;

            foreach (GameObject controllerObject in controller)
            {
                controllerObject.SetActive(true);
                controllerObject.SetActive(true);
            }

            startButtons.GetComponent<Canvas>().enabled = false;
            startButtons.gameObject.SetActive(false);
            transform.gameObject.SetActive(false);
            turnRight.gameObject.SetActive(true);
            otherCamera.gameObject.SetActive(true);
            volumer.gameObject.SetActive(false);

        }

    }

    /// <summary>
    /// Turns on intro skipping. skipMoreCount is reset to 0 only if the key already exists; an
    /// absent key also reads as 0 in Start.
    /// </summary>
    public void notShowMore()
    {
        PlayerPrefs.SetInt("skipMore", 1);
        
        if(PlayerPrefs.HasKey("skipMoreCount"))
            PlayerPrefs.SetInt("skipMoreCount", 0);

        startGame();
    }
    /// <summary>
    /// Unlike startGame, it does not check camActive and it sets RotateToPoint.freeMode; the time
    /// is 302 unless unlimited time applies.
    /// </summary>
    public void startGameFree()
    {


        otherCamera.tag = "MainCamera";
        otherCamera.depth = 0;
        transform.GetComponentInChildren<Camera>().depth = -1;

        if (PlayerPrefs.HasKey("unTime") && PlayerPrefs.GetInt("unTime") == 1 && MadLevelManager.MadLevel.arguments == "FreeModeActive")
            startTime = 999999;
        else
            startTime = 302; //Playing for 5 mins

        RotateToPoint.timeLeft = startTime;

        RotateToPoint.gameStart = true;
        RotateToPoint.freeMode = true;
        camActive = false;
        cameraActive = false;

        foreach (GameObject controllerObject in controller)
        {
            controllerObject.SetActive(true);
            controllerObject.SetActive(true);
        }

        startButtons.GetComponent<Canvas>().enabled = false;
        startButtons.gameObject.SetActive(false);
        transform.gameObject.SetActive(false);
        // The turn-right prompt stays hidden in free mode; startGame shows it.
        turnRight.gameObject.SetActive(false);
        otherCamera.gameObject.SetActive(true);
        volumer.gameObject.SetActive(false);

    }

    public void retryCheckpoints()
    {
        // Works only before play has started, and restarts the tour from the first waypoint.
        if (!RotateToPoint.gameStart)
        {
            agent.Stop();
            // Returns the start UI to its pre-run state: yesButton is set, the animator flags are
            // cleared and the image is mirrored horizontally by the −1 x scale.
            startButtons.GetComponentInChildren<swagRunner>().yesButton = true;
            startButtons.GetComponent<Animator>().SetBool("StartButtons", false);
            startButtons.GetComponent<Animator>().SetBool("Run", false);
            startButtons.GetComponent<Animator>().SetBool("Gothit", false);
            startButtons.GetComponentInChildren<swagRunner>().GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);

            // Markers hidden as the tour passed them are shown again, so linecasts can reach them.
            foreach (Transform trans in wayPointSystem.transforms)
                trans.gameObject.SetActive(true);

            nowTransform = 0;
            target = wayPointSystem.transforms[nowTransform];
            waypointText.GetComponent<Text>().text = mainLang.gL("checkpointWay", "xx Checkpoint way..!").Replace("xx", target.name);
            agent.SetDestination(target.position);
            agent.Resume();
        }
    }
}
