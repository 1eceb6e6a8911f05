/*
 * Sets the shared popup-animation flag and calls SetStar on any WinPopup found on this object or
 * its parents.
 */
using UnityEngine;

public class EventFinishScalePopup : MonoBehaviour {

    public void HandlerFinishScalePopup() {
        Common.IsFinishAnimationPopup = true;
        WinPopup winPopup = GetComponentInParent<WinPopup>();
        if (winPopup != null)
        {
            winPopup.SetStar();
        }
    }
}
