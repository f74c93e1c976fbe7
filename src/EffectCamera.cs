/*
 * Matches the main camera's position, rotation and field of view once, at Start; later main camera
 * moves are not followed.
 */
using UnityEngine;


public class EffectCamera : MonoBehaviour {
	private Camera _camera;
	// Use this for initialization
	void Start () {
		_camera = gameObject.GetComponent<Camera>();
		_camera.transform.position = Camera.main.transform.position;
		_camera.transform.rotation = Camera.main.transform.rotation;
		_camera.fov = Camera.main.fov;
	}
}
