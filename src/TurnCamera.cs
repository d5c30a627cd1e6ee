using UnityEngine;

/// <summary>
/// Menu camera turning around the shown car until clicked.
/// </summary>
public class TurnCamera : MonoBehaviour {
	public Transform target;
	public bool clicked;
	public float speed = 10f;

	void LateUpdate(){
		if (target == null || clicked){
			return;
		}
		// Same as RotateAround(target.position, Vector3.up, angle).
		Quaternion turn = Quaternion.Euler(0f, speed * Time.deltaTime, 0f);
		transform.position = target.position + turn * (transform.position - target.position);
		transform.rotation = turn * transform.rotation;
	}
}
