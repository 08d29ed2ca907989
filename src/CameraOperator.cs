/*
 * Lets a UI hierarchy take over the screen with its own camera. Enabling it finds the first camera
 * under this transform and asks CameraManager to disable the others after openDelay. The turn-off
 * methods ask CameraManager to restore those cameras and hide this object, either after closeDelay
 * or at once.
 */
using UnityEngine;

public class CameraOperator : MonoBehaviour 
{
	Camera camera;
    public bool ignoreOnEnable = false;
	public float openDelay = 0.7f;
	public float closeDelay = 0.1f;

    void OnEnable()
    {
        if (!ignoreOnEnable) TurnOn();
    }

    public void TurnOn()
    {
        if (CameraManager.Instance == null)
        {
            Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3");
        }
        else
        {
            NGUITools.SetActive(gameObject, true);

            // Kept so turn-off spares the same camera; if none is found this is null and every
            // snapshotted camera gets disabled.
            camera = CameraManager.Instance.GetCameraInTransform(this.transform);
            
            CameraManager.Instance.DisableCamerasExcept(camera, openDelay, gameObject);
        }
    }

    public bool TurnOff()
    {
        if (CameraManager.Instance == null)
        {
            Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3");
            return false;
        }
        else
        {
            return CameraManager.Instance.EnableCamerasExcept(camera, closeDelay, gameObject);
        }
    }

    public void TurnOffImmediate()
    {
        if (CameraManager.Instance == null)
        {
            Debug.LogError("CameraManager is missing from " + Application.loadedLevelName + ". Please check if it exists and/or add one. :3");
        }
        else
        {
            CameraManager.Instance.EnableCamerasExcept(camera, 0, gameObject);
        }
    }
}
