/*
 * Pans and zooms the map from touch gestures. Awake adds a TouchController and registers five
 * callbacks with it, but only move and scale do any work. Both return early unless the UI manager
 * reports the game UI, so gestures made over menus leave the map alone. A pan moves moveObj, not
 * the camera, and then clamps its world position to the box from minDir to maxDir, one axis at a
 * time. A zoom changes the camera's orthographicSize and keeps it between 6 and 8.
 */
using UnityEngine;

/// <summary>
/// 摄像机控制器
/// </summary>
public class CameraController_Au : MonoBehaviour
{
    /// <summary>
    /// 触控输入处理器
    /// </summary>
    private CameraManager.PlatformController m_controller;
    /// <summary>
    /// 缩放系数
    /// </summary>
    private float m_scaleMultiple = 1f;
    /// <summary>
    /// 移动系数
    /// </summary>
    private float m_moveMultiple = 0.5f;
    /// <summary>
    /// 最小相机视野角度
    /// </summary>
    private float m_minFieldOfView = 6f;
    /// <summary>
    /// 最大相机视野角度
    /// </summary>
    private float m_maxFieldOfView = 8f;
    /// <summary>
    /// This is the lower corner of the clamp box, set in the inspector, and maxDir is the upper
    /// corner. Each axis is clamped on its own, so each component here should be no larger than the
    /// matching one in maxDir.
    /// </summary>
    [Header("相机移动系数")]
    [SerializeField]
    private Vector3 minDir;
    [Header("相机移动系数")]
    [SerializeField]
    private Vector3 maxDir;
    private Camera camera;

    public Camera GetCamera
    {
        get {
            // Unity's bool check also treats a destroyed component as missing, so the lookup runs
            // again. The property gives null if the object has no Camera.
            if (!camera)
            {
                camera = gameObject.GetComponent<Camera>();
            }
            return camera;
        }
    }
    public Transform moveObj;
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        m_scaleMultiple = 1f;
        m_moveMultiple = 0.5f;
        m_minFieldOfView = 6f;
        m_maxFieldOfView = 8;

        // A new TouchController is added on every Awake, and it calls the five callbacks below.
        m_controller = gameObject.AddComponent<CameraManager.TouchController>();
        m_controller.Init(OnBeginCallback, OnMoveCallback, OnScaleCallback, OnUpdateCallback, OnEndCallback);
    }
    /// <summary>
    /// 获取触屏点开始回调
    /// </summary>
    private void OnBeginCallback()
    {
        
    }
    /// <summary>
    /// 拖拽触屏回调
    /// </summary>
    /// <param name="direction">拖拽方向</param>
    private void OnMoveCallback(Vector2 direction)
    {
        if (SingletonBehaviour<UIManager>.inst.CurUIType != UIType.UIGame) return;

        // The drag is negated so the map follows the finger. For example, a drag of (10, 0) with a
        // multiple of 0.5 translates by (-5, 0, 0) in moveObj's local space, and the clamp below
        // then works on the world position.
        Vector2 curMoveDir = -(direction * this.m_moveMultiple);
          moveObj.transform.Translate(new Vector3(curMoveDir.x, curMoveDir.y, 0));

        Vector3 curPos = moveObj.transform.position;
        var x = Mathf.Clamp(curPos.x, minDir.x, maxDir.x);
        var y = Mathf.Clamp(curPos.y, minDir.y, maxDir.y);
        var z = Mathf.Clamp(curPos.z, minDir.z, maxDir.z);
        moveObj.transform.position = new Vector3(x, y, z);
    }
    /// <summary>
    /// 缩放触屏回调
    /// </summary>
    /// <param name="distance">缩放距离</param>
    private void OnScaleCallback(float distance)
    {
        if (SingletonBehaviour<UIManager>.inst.CurUIType != UIType.UIGame) return;
        
        // A positive distance shrinks the size, which zooms in. For example, size 7 with distance
        // 2 gives 5, which is clamped up to 6.
        float fieldOfView = GetCamera.orthographicSize - distance * this.m_scaleMultiple;
        GetCamera.orthographicSize = Mathf.Clamp(fieldOfView, this.m_minFieldOfView, this.m_maxFieldOfView);
    }

    /// <summary>
    /// 开关更新触屏回调
    /// </summary>
    private void OnUpdateCallback()
    {
    }
    /// <summary>
    /// 关闭触屏回调
    /// </summary>
    private void OnEndCallback()
    {
        
    }
}
