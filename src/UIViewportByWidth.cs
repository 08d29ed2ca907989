/*
 * Each frame, fits this camera's viewport to the screen rectangle between two marked points seen
 * by a source camera. It also scales the orthographic size by that rectangle's width.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a camera will allow you to link it to the specified viewing area.
/// Unity doesn't easily support cameras with non-matching aspect ratios, and this script aims to solve this issue.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera By Width")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewportByWidth : UIViewport
{
    Camera mCam2;
    
    void Start()
    {
        mCam2 = camera;
        // With no source camera assigned, the main camera is used.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 v = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 u = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Screen y grows upward, so bottomRight supplies the rectangle's bottom edge. On a
            // 1000-pixel-wide screen, corners at x=100 and x=600 give x=0.1 and width=0.5, so size
            // is half of fullSize.
            Rect rect = new Rect(
                v.x / Screen.width,
                u.y / Screen.height,
                (u.x - v.x) / Screen.width,
                (v.y - u.y) / Screen.height);

            // Automatically adjust the orthographic size
            float size = fullSize * rect.width;

            // Both camera values are written only when they differ from the current ones.
            if (rect != mCam2.rect) mCam2.rect = rect;
            if (mCam2.orthographicSize != size) mCam2.orthographicSize = size;
        }
    }
}
