/*
 * Each LateUpdate, fits this camera's viewport to the screen area between two marker transforms as
 * seen by sourceCamera, and scales its orthographic size by that area's height fraction.
 */
using UnityEngine;

/// <summary>
/// 根据sourceCamera中topLeft和bottomRight的屏幕位置设置摄像机的视口和正交大小
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;//在sourceCamera中确定视口位置的物体
    public Transform bottomRight;
    public float fullSize = 1f;

    private Camera mCam;

    void Start()
    {
        mCam = GetComponent<Camera>();

        // With no camera assigned, the scene's main camera is used to measure the markers.
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Normalised viewport rect: screen y grows upward, so the bottom edge comes from
            // bottomRight; on a 1000×800 screen with markers at (100,600) and (500,200) it is
            // (0.1, 0.25, 0.4, 0.5).
            Rect rect = new Rect(
                    topLeftPos.x / Screen.width,
                    bottomRightPos.y / Screen.height,
                    (bottomRightPos.x - topLeftPos.x) / Screen.width,
                    (topLeftPos.y - bottomRightPos.y) / Screen.height);

            float size = fullSize * rect.height;

            if (rect != mCam.rect)
            {
                mCam.rect = rect;
            }

            if (mCam.orthographicSize != size)
            {
                mCam.orthographicSize = size;
            }
        }
    }
}
