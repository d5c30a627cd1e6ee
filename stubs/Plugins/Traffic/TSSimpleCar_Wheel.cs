// Stand-in for the Traffic System package's simple car wheel: suspension compression and the
// anti-roll bar force TSAntiRollBar writes.
using UnityEngine;

public class TSSimpleCar_Wheel : MonoBehaviour
{
	public float compression;
	public float AntiRollBarForce;
}
