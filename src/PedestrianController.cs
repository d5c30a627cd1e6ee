using UnityEngine;

// The pedestrian trafficAI will send information to this script
// to play the basic walk and run cycle animations and match run direction/speed.
// This script will not use the unity navigation mesh, only trafficAI.



public class PedestrianController : MonoBehaviour
{
    protected Animator animator;

    private float speed;
    public float direction;
    private Locomotion locomotion;
    private Rigidbody body;
    // Use this for initialization
    void Start()
    {
        body = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        locomotion = new Locomotion(animator);
        TSTrafficAI ai = GetComponent<TSTrafficAI>();
        // These assignments replace any handlers already set, so the AI's output now drives only
        // this pedestrian.
        ai.OnUpdateAI = OnAIUpdate;
        ai.UpdateCarSpeed = UpdateSpeed;
    }

    private void UpdateSpeed(out float carSpeed)
    {
        // Rigidbody.velocity is in world space, so it is taken along the pedestrian's facing.
        carSpeed = transform.InverseTransformDirection(body.velocity).z;
    }

    private void OnAIUpdate(float steering, float brake, float throttle, bool isUpSideDown)
    {
        // Kept between 0 and 1. For example, throttle 0.7 and brake 0.2 give 0.5, and brake above
        // throttle gives 0.
        speed = Mathf.Clamp01(throttle - brake);
        direction = steering;
    }

    // Update is called once per frame
    void Update()
    {
        if (animator)
        {
            // Freezing rotation keeps physics from tipping the body. It is assigned only when it
            // differs.
            if(body.constraints != RigidbodyConstraints.FreezeRotation) body.constraints = RigidbodyConstraints.FreezeRotation;
            // Full steering of 1 is passed as 45.
            locomotion.Do(speed, 45 * direction);
        }
    }
   
}
