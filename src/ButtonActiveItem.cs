/*
 * Switch that, when triggered, shows lstSpr[0], becomes active and forwards Action to an IAction
 * on ItemActive. If there is none there, it uses one in ItemActive's children. While the switch is
 * active, each frame adds time whenever the sibling TimeFireManager reports no ray hit. After
 * timeRestore seconds it shows lstSpr[1] and resets that manager's countdown and isAction flag.
 */
using UnityEngine;

public class ButtonActiveItem : MonoBehaviour, IAction {
    public SpriteRenderer spr;
    public Sprite[] lstSpr;
    bool isActive;
    TimeFireManager timeFireManager;
    public float timeRestore;
    float timeRemain;
    public Transform ItemActive;

    // Use this for initialization
    void Start () {
        isActive = false;
        timeRemain = 0;
        timeFireManager = GetComponent<TimeFireManager>();
    }
    public void Action()
    {
        SoundManager.PlaySound("SWITCH", true);
        spr.sprite = lstSpr[0];
        isActive = true;
        IAction act = ItemActive.GetComponent<IAction>();
        if(act != null)
        {
            act.Action();
        }
        else
        {
            // Fallback search, used when ItemActive itself has no IAction.
            act = ItemActive.GetComponentInChildren<IAction>();
            act.Action();
        }
    }
    // Update is called once per frame
    void Update () {
        CheckRayOut();
    }


    void CheckRayOut()
    {
        if(isActive == false)
        {
            return;
        }
        if (timeFireManager.isRayhitting == false)
        {
            // The timer only advances while the ray is off and is not cleared when the ray
            // returns. With timeRestore 3, being off for 1 s, hit again, then off for 2 s restores
            // the switch.
            timeRemain += Time.deltaTime;
            if(timeRemain >= timeRestore)
            {
                isActive = false;
                timeRemain = 0;
                spr.sprite = lstSpr[1];
                timeFireManager.timeRemain = timeFireManager.TimeFire;
                // Re-arming TimeFireManager lets the switch be fired again.
                timeFireManager.isAction = false;                
            }    
        }
    }
}
