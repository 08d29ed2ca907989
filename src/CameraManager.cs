/*
 * Switches the scene over to one camera and back again. A forward pass activates a GameObject,
 * snapshots the enabled cameras, waits, then disables every snapshotted camera except a chosen
 * one. A reverse pass re-enables that same snapshot, waits, then deactivates the GameObject and
 * clears the current camera. Because activeCameras is shared, a reverse pass restores whatever the
 * latest forward pass recorded. isRunning marks a pass in progress: EnableCamerasExcept refuses to
 * start while it is set, and DisableCamerasExcept only warns.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    private static CameraManager mInstance;

    public static CameraManager Instance
    {
        get
        {
            // Looks up the first CameraManager in the scene on first use and caches it; it stays
            // null when none exists, which callers check.
            if (mInstance == null) mInstance = (CameraManager)FindObjectOfType(typeof(CameraManager));
            return mInstance;
        }
    }

    /// <summary>
    /// Starts empty, so a reverse pass that runs before any forward pass re-enables no camera.
    /// </summary>
    Camera[] activeCameras = new Camera[] { };
    Camera currentActiveCamera;
    GameObject currentActiveGameobject;
    List<Camera> m_cameraList = new List<Camera>();

    bool isRunning;

    public Camera CurrentlyActiveCamera { get { return currentActiveCamera; } }
    public GameObject CurrentlyActiveGameObject { get { return currentActiveGameobject;} }

    public void DisableCamerasExcept(Camera camException, float delay, GameObject go)
    {
        if (isRunning)
        {
            Debug.LogWarning("YieldOperateForward Coroutine is already running!");
        }
        StartCoroutine(YieldOperateForward(camException, delay, go));
    }
    
    /// <summary>
    /// Returns false without starting anything while a pass runs, so CameraOperator.TurnOff can
    /// report that the request was dropped.
    /// </summary>
    public bool EnableCamerasExcept(Camera camException, float delay, GameObject go)
    {
        if (isRunning)
        {
            Debug.LogWarning("YieldOperateReverse Coroutine is already running!");
            return false;
        }
        StartCoroutine(YieldOperateReverse(camException, delay, go));
        return true;
    }

    public Camera GetCameraInTransform(Transform t)
    {
        m_cameraList.Clear();
        RecursivelyAddCameras(t);
        Camera returnCam = null;
        if (m_cameraList.Count > 0)
        {
            // The search visits a node before its children, so t's own camera wins, then the first
            // camera along the earliest child branch.
            returnCam = m_cameraList[0];
        }
        else
        {
            Debug.Log("No cameras were found in hierarchy of " + t.name);
        }
        return returnCam;
    }

    void RecursivelyAddCameras(Transform t)
    {
        Camera myCam = t.GetComponent<Camera>();
        if (myCam != null)
        {
            m_cameraList.Add(myCam);
        }

        if (t.childCount > 0)
        {
            foreach (Transform newChild in t)
            {
                RecursivelyAddCameras(newChild);
            }
        }
    }

    IEnumerator YieldOperateForward(Camera cam, float delay, GameObject go)
	{
        Debug.LogWarning("Forward... " + delay);
		isRunning = true;
        
        NGUITools.SetActive(go, true);
        
        // Taken after go is activated, so the target camera is in the snapshot but skipped below;
        // cameras enabled during the delay are not part of it.
        GetAllActiveCameras();
		
		currentActiveCamera = cam;
        currentActiveGameobject = go;
		
		if (activeCameras == null || activeCameras.Length <= 0)
		{
			yield return null;
		}
		
		yield return new WaitForSeconds(delay);
		
		// Entries that became null during the delay are skipped, as is the camera being kept.
		for (int i = 0; i < activeCameras.Length; i ++)
		{
			if (activeCameras[i] != null && activeCameras[i] != cam)
			{
                Debug.LogWarning("FORWARD: Deactivating " + NGUITools.GetHierarchy(activeCameras[i].gameObject));
				activeCameras[i].enabled = false;
			}
		}
		
		isRunning = false;
	}
	
	IEnumerator YieldOperateReverse(Camera cam, float delay, GameObject go)
	{
        Debug.LogWarning("Reverse... " + delay);

        isRunning = true;
		
		if (activeCameras == null || activeCameras.Length <= 0)
		{
		    isRunning = false;
			yield return null;
		}

		for (int i = 0; i < activeCameras.Length; i ++)
		{
			// Cameras are re-enabled before the delay, so both views are live during the wait and
			// go is hidden only afterwards.
			if (activeCameras[i] != cam)
			{
				if (activeCameras[i] != null)
				{
                    Debug.LogWarning("REVERSE: Activating " + NGUITools.GetHierarchy(activeCameras[i].gameObject));
					activeCameras[i].enabled = true;
				}
				else
				{
                    Debug.LogWarning("CameraManager activeCamera[" + i + "] is null");
				}
			}
		}
		
		yield return new WaitForSeconds(delay);
		
        if (go != null)
        {
            NGUITools.SetActive(go, false);
        }

		currentActiveCamera = null;
        currentActiveGameobject = null;

		isRunning = false;
	}

    private void GetAllActiveCameras()
    {
        // Where AllowedDevices.CompanyDevice() is true, cameras on the NGUI_Debug layer stay out
        // of the snapshot, so passes never disable or re-enable them.
        if(AllowedDevices.CompanyDevice())
        {
            List<Camera> toSorted = Camera.allCameras.ToList();
            toSorted.RemoveAll(c => c.gameObject.layer == LayerMask.NameToLayer("NGUI_Debug"));
            activeCameras = toSorted.ToArray();
        }
        else
        {
            activeCameras = Camera.allCameras;
        }
    }
}
