/*
 * Animation-event handlers that switch the attached Animator between Idle, showLeft and timeOut
 * and raise swagRunner.gotHit.
 */
using UnityEngine;

public class animatorEvents : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		this.transform.GetComponent<Animator>().Rebind();
		this.transform.GetComponent<Animator>().Play("Idle");
	}

	public void showTimer()
	{
		// With the timer running, showLeft plays at five times speed; speedRestart puts the speed
		// back to 1.
		if(RotateToPoint.timeStart)
		{
			this.GetComponent<Animator>().SetBool("ShowTimer", false);
			this.GetComponent<Animator>().speed = 5.0f;
			this.GetComponent<Animator>().Play("showLeft");
		}
		else
		{
			this.GetComponent<Animator>().Play("Idle");
		}
	}

	public void speedRestart()
	{
		this.GetComponent<Animator>().speed = 1.0f;
		// Rebind resets the Animator to its default pose and parameters before Idle plays.
		this.transform.GetComponent<Animator>().Rebind();
		this.transform.GetComponent<Animator>().Play("Idle");
	}

	public void resumeTimeOut()
	{
		this.transform.GetComponent<Animator>().Play("timeOut");
		this.transform.GetComponent<Animator>().StopPlayback();
		
	}
	
	public void finishGothit()
	{
		swagRunner.gotHit = true;
	}
}
