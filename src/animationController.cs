using UnityEngine;

public class animationController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		this.GetComponent<Animation>().Play("idle");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
