// Stand-in for the locomotion helper of the Traffic System's pedestrians: Do sets the Animator's
// "Speed" and "Direction" floats.
using UnityEngine;

public class Locomotion
{
	readonly Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
