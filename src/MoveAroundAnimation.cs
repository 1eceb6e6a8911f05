/*
 * Moves a UI element or a world object around a circle of Radius, centred where it stood at Start.
 * It writes anchoredPosition when a RectTransform exists and position otherwise. After TimeDelay
 * seconds have counted down, the angle grows by RotateSpeed radians per second.
 */
using UnityEngine;

public class MoveAroundAnimation : MonoBehaviour
{
    public float RotateSpeed = 2f;
    public float Radius = 0.1f;
    public float TimeDelay = 0.5f;

    private Vector2 _centre;
    private float _angle;

    private RectTransform rtf;
    private Transform tf;

    // Use this for initialization
    void Start()
    {
        rtf = GetComponent<RectTransform>();
        tf = GetComponent<Transform>();

        if (rtf != null)
        {
            _centre = rtf.anchoredPosition;
        }
        else
        {
            // _centre is a Vector2, so the transform's z is dropped, and later writes to position
            // set z to 0.
            _centre = tf.position;
        }
        _angle += RotateSpeed * Time.deltaTime;

        // Sine drives x and cosine drives y, so at angle 0 the offset is straight up, (0, Radius),
        // and a growing angle moves clockwise.
        var offsetWolrdSpace = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
        if (rtf != null)
        {
            rtf.anchoredPosition = _centre + offsetWolrdSpace;
        }
        else
        {
            tf.position = _centre + offsetWolrdSpace;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // During the delay the object stays at the first offset placed in Start.
        if(TimeDelay > 0)
        {
            TimeDelay -= Time.deltaTime;
        }
        else
        {
            _angle += RotateSpeed * Time.deltaTime;

            var offsetWolrdSpace = new Vector2(Mathf.Sin(_angle), Mathf.Cos(_angle)) * Radius;
            if (rtf != null)
            {
                rtf.anchoredPosition = _centre + offsetWolrdSpace;
            }
            else
            {
                transform.position = _centre + offsetWolrdSpace;
            }
       
        }
        
    }
}
