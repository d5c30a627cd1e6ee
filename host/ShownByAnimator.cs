using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Animators play no clips here, so a panel that the game shows through an Animator bool is kept
	/// active by this, on the Animator's object, exactly while one of the named bools is true.
	/// </summary>
	class ShownByAnimator : MonoBehaviour
	{
		public GameObject panel;
		public string[] bools;

		void LateUpdate()
		{
			Animator animator = GetComponent<Animator>();
			panel.SetActive(bools.Any(animator.GetBool));
		}
	}
}
