/*
 * Keeps the camera at the offset from the Player-tagged object that it had at start, and eases
 * toward that spot each frame.
 */
using UnityEngine;

[System.Serializable]
public class CameraFollow : MonoBehaviour {


	public Transform target;
	public float smoothing = 5f;
	Vector3 offset;

	public virtual void Start (){
	target = GameObject.FindWithTag("Player").transform;
	offset = transform.position - target.position;
	}

	public virtual void Update (){
	Vector3 targetCamPos = target.position + offset;
	// At 60 frames per second, a factor of 5 × 0.0167 ≈ 0.08 closes about 8% of the remaining gap
	// each frame.
	transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);

	}
	public virtual void Main (){
	}
}
