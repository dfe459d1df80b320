/*
 * Mouse wheel zooms the main camera: up adds 20 to orthographic size, down subtracts 20 only while
 * size exceeds 20.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    float cameraZoomSpeed = 20f;
    void Update()
    {
		if (Input.mouseScrollDelta.y > 0)
			Camera.main.orthographicSize += cameraZoomSpeed;
		else if (Input.mouseScrollDelta.y < 0 && Camera.main.orthographicSize > cameraZoomSpeed)
			Camera.main.orthographicSize -= cameraZoomSpeed;
    }
}
