/*
 * Lets the player spin a swap handle, and its parent with it, by dragging around it. Update checks
 * for idle time first, then turns the handle by the drag. AnimationRotationSwap turns the
 * pointer's angle around the handle into a per-frame step capped by the saved speed setting. The
 * handle hides itself after more than four seconds without a touch, or when a Choose_Swap event
 * arrives, and clears isActiveSwap on the parent's HandlerActiveSwap in both cases.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ObserverPattern;

public class RotationController : MonoBehaviour
{
    public float deltaRotation;
    public float SpeedRotation;
    public float deltaReduce;
    private float previousRotation;
    private float currentRotation;
    private Transform tfParent;
    private HandlerActiveSwap handlerAcitveSwap;

    private bool isTouchSwap;
    private float time;


    private float speedAfterChanged;
    private bool isFirstTouch;

    void Awake()
    {
        // Subscribes in Awake rather than Start, so the listener exists before the first frame.
        RegisterListener();
    }

    // Use this for initialization
    void Start()
    {
        isFirstTouch = true;
        SpeedRotation = GameData.CurrentSpeedRotate;
        speedAfterChanged = SpeedRotation * 5 / 10;
        tfParent = transform.parent;
        isTouchSwap = false;
        time = 0;
        handlerAcitveSwap = tfParent.GetComponent<HandlerActiveSwap>();
    }

    void RegisterListener()
    {
        this.RegisterListener(EventID.Choose_Swap, (param) => EventChooseSwap());
    }

    void EventChooseSwap()
    {
        handlerAcitveSwap.isActiveSwap = false;
        gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        isTouchSwap = true;
        time = 0;
        // Only the first touch can advance the tutorial, and only while the tutorial and its
        // background are showing.
        if (isFirstTouch)
        {
            isFirstTouch = false;
            if(GamePlayManagers.Instance.Tutorial.activeSelf && GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().Bg.activeSelf)
            {
                GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().HandlerTutorial();
            }
        }
    }

    void OnMouseUp()
    {
        isTouchSwap = false;
    }

    void CheckDisableSwap()
    {
        if (!isTouchSwap)
        {
            // The timer adds up only while not touched; OnMouseDown resets it to zero.
            time += Time.deltaTime;
            if (time > 4)
            {
                handlerAcitveSwap.isActiveSwap = false;
                time = 0;
                gameObject.SetActive(false);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        CheckDisableSwap();
        AnimationRotationSwap();
    }

    void AnimationRotationSwap()
    {
        // Nothing turns unless the handle was pressed and no gameplay popup is open.
        if (!isTouchSwap || Common.IsOpenPopupInGamePlay)
        {
            return;
        }
        //*******Animation
        if (Input.GetMouseButtonDown(0))
        {
            deltaRotation = 0;
            previousRotation = angleBetweenPoints(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
        else if (Input.GetMouseButton(0))
        {
            currentRotation = angleBetweenPoints(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Mathf.DeltaAngle gives previous minus current wrapped to −180..180, so crossing the
            // 0/360 line gives a small step, not a jump of almost 360.
            deltaRotation = Mathf.DeltaAngle(currentRotation, previousRotation);

            // Caps each frame's step at half the saved speed; with speed 10, a 12° drag becomes 5°
            // and a −12° drag becomes −5°.
            if (Mathf.Abs(deltaRotation) > GameData.CurrentSpeedRotate * 5f / 10f)
            {
                deltaRotation = GameData.CurrentSpeedRotate * 5f / 10f * Mathf.Sign(deltaRotation);
            }

            previousRotation = currentRotation;
            transform.Rotate(Vector3.back * Time.deltaTime, deltaRotation);
            tfParent.Rotate(Vector3.back * Time.deltaTime, deltaRotation);
        }
        else
        {
            // With no button held but isTouchSwap still set, the last step keeps turning the
            // handle while Lerp shrinks it toward zero at a rate set by deltaReduce.
            transform.Rotate(Vector3.back * Time.deltaTime, deltaRotation);
            tfParent.Rotate(Vector3.back * Time.deltaTime, deltaRotation);
            deltaRotation = Mathf.Lerp(deltaRotation, 0, deltaReduce * Time.deltaTime);
        }
    }

    /// <summary>
    /// Returns the direction from position1 to position2 as an angle from 0 to 360 measured from
    /// the +x axis.
    /// </summary>
    private float angleBetweenPoints(Vector2 position1, Vector2 position2)
    {
        Vector2 from = position2 - position1;
        Vector2 to = new Vector2(1, 0);

        float result = Vector2.Angle(from, to);
        Vector3 cross = Vector3.Cross(from, to);

        // With to = (1,0), cross.z equals −from.y, so points below the centre take 360 minus the
        // angle; from = (0,−1) gives 90, then 270.
        if (cross.z > 0)
        {
            result = 360f - result;
        }
        return result;
    }
}
