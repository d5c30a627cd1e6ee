// Stand-in for the Mad Level Manager package's sprite: only the fill amount (0..1) it shows.
using UnityEngine;

namespace MadLevelManager
{
	public class MadSprite : MonoBehaviour
	{
		public float fillValue;
	}
}
