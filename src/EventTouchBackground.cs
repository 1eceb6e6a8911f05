using ObserverPattern;
using UnityEngine;

public class EventTouchBackground: MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
        }
    }
    /// <summary>
    /// OnMouseDown needs a collider on this object. A tap on the background posts Disable_Swap with
    /// a null parameter.
    /// </summary>
    void OnMouseDown() {
   
        this.PostEvent(EventID.Disable_Swap);
    }


}
