/*
 * A second touch pan and zoom, which reads Input directly every frame and runs only under the game
 * UI. One finger moves this object's transform, and the position is clamped between the min and
 * max values on each axis. Two moving fingers change the camera's orthographicSize, kept between
 * sizeMin and sizeMax. curTouchType remembers which gesture is running: a two-finger state skips
 * the frames where one finger is left, until every finger is lifted; a second finger turns a
 * one-finger state into a pinch.
 */
using UnityEngine;

public class TouchCamera : MonoBehaviour
{
    //UI相机
    public Camera camera;
    //触摸类型
    private enum TouchType
    {
        Default = 0,
        One,
        Twos,
    }

    /// <summary>
    /// A null in slot 0 means the next one-finger frame only records a start point and doesn't move
    /// anything.
    /// </summary>
    private Vector2?[] oldTouchPositions = { null, null };
    private Vector2 oldTouchVector;
    private float oldTouchDistance;

    public float sizeMax = 8;
    public float sizeMin = 6;
    public float sizeSpeed = 0.5f;

    //最大最小坐标
    public float minX, maxX, minY, maxY, minZ, maxZ;

    Vector3 curTouchPosition = Vector3.zero;
    Vector3 curTouchPosition2 = Vector3.zero;
    private float curSize = 0;
    private TouchType curTouchType;
    void Update()
    {
        if (SingletonBehaviour<UIManager>.inst.CurUIType != UIType.UIGame) return;

        int _touchType = 0;
        curSize = camera.orthographicSize;

        if (curTouchType == TouchType.Twos && Input.touchCount == 1)
        {
            return;
        }

        // The cast works because the enum values 0, 1 and 2 match the touch counts. Three or more
        // touches give an unnamed value and take the pinch branch, which uses the first two
        // touches.
        curTouchType = (TouchType)Input.touchCount;

        if (Input.touchCount == 0)
        {
            _touchType = (int)TouchType.Default;
        }
        else if (Input.touchCount == 1)
        {
            _touchType = (int)TouchType.One;
            curTouchPosition = Input.GetTouch(0).position;
        }
        else
        {
            // A second finger that lands this frame starts the pinch from the current positions.
            if (Input.GetTouch(1).phase == TouchPhase.Began)
            {
                curTouchPosition = Input.GetTouch(0).position;
                curTouchPosition2 = Input.GetTouch(1).position;
            }
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
            {//当双指触碰并移动的时候
                ScaleCamera();
            }
            return;
        }


        //无触碰状态
        if (_touchType == (int)TouchType.Default)
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }//单点触屏
        else if (_touchType == (int)TouchType.One)
        {
            // A fresh touch, or a slot 1 that isn't null, resets the start point instead of
            // moving.
            if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
            {
                oldTouchPositions[0] = curTouchPosition;
                oldTouchPositions[1] = null;
            }
            else
            {
                Vector2 newTouchPosition = curTouchPosition;

                // orthographicSize is half the view height, so 2 * size / pixelHeight gives world
                // units per pixel. For example, size 7 and a height of 1400 give 0.01, so a
                // 100-pixel drag moves 1 unit along this object's local axes. The delta is old
                // minus new, so the map follows the finger.
                Vector3 pos = transform.position + transform.TransformDirection((oldTouchPositions[0] - newTouchPosition).Value * camera.orthographicSize / (camera.pixelHeight) * 2);
                transform.position = new Vector3(Mathf.Clamp(pos.x, minX, maxX), Mathf.Clamp(pos.y, minY, maxY), Mathf.Clamp(pos.z, minZ, maxZ));

                oldTouchPositions[0] = newTouchPosition;
            }
        }
    }

    void ScaleCamera()
    {
        // 存储第1,2个触摸点的位置
        Vector2 touchPosition1 = Input.GetTouch(0).position;
        Vector2 touchPosition2 = Input.GetTouch(1).position;
        // 计算2个触摸点之间的距离(也是派大星与海绵宝宝之间的绳子长度)
        float distance = Vector3.Distance(touchPosition1, touchPosition2);//设置为瞬时拉动长度 

        // This is the pinch distance from the positions that the previous call, or the pinch's
        // first frame, stored.
        float oldDistance = Vector3.Distance(curTouchPosition, curTouchPosition2);

        //拉近的速度
        curSize -= (distance - oldDistance) * sizeSpeed * Time.deltaTime;

        Debug.Log(string.Format(" curSize <{0}>", curSize));

        camera.orthographicSize = Mathf.Clamp(curSize, sizeMin, sizeMax);

        // These positions are saved as the baseline for the next frame's distance.
        curTouchPosition = touchPosition1;
        curTouchPosition2 = touchPosition2;
    }
}
