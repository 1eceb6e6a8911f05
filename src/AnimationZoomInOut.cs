/*
 * Scales this object up to 1.2 on x and y, or back to one, over 0.3 seconds with DOTween. Any call
 * made while isZooming is true is ignored.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class AnimationZoomInOut : MonoBehaviour {
    Transform tf;
    RectTransform rtf;
    bool isZooming;
    Vector2 OriginSize;
    Vector3 OriginScale;

    void Start ()
    {
        isZooming = false;
        rtf = GetComponent<RectTransform>();
        tf = GetComponent<Transform>();
        // Records the starting sizeDelta, so Start needs a RectTransform on this object.
        OriginSize = rtf.sizeDelta;
    }
    
    public void ZoomIn()
    {
        if(isZooming == true)
        {
            return;
        }
        // Z stays at 1, so only the planar size changes.
        tf.DOScale(new Vector3(1.2f, 1.2f, 1), 0.3f).OnComplete(() => {
            isZooming = false;
        });
    }

    public void ZoomOut()
    {
        if (isZooming == true)
        {
            return;
        }
        tf.DOScale(Vector3.one, 0.3f).OnComplete(() => {
            isZooming = false;
        });
    }
}
