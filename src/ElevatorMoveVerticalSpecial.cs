/*
 * Same one-leg vertical platform as the plain vertical elevator, but faster at 0.7 units per
 * second and stopped only by triggers tagged Block_Point_Special, so ordinary BlockPoint stops do
 * not affect it. Each Action starts one leg, and each stop reverses direction and flips the y
 * scale.
 */
using UnityEngine;

 
public class ElevatorMoveVerticalSpecial : MonoBehaviour, IAction
{
    public bool IsMoveToTop;
    private bool isAction;
    Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        isAction = false;
        if (!IsMoveToTop)
            transform.localScale = new Vector3(1.3f, -1.3f, 1f);
        rb = GetComponent<Rigidbody2D>();
    }

    public void Action()
    {
        HandlerElevator();
    }

    void HandlerElevator()
    {
        isAction = true; ;
        SoundManager.PlaySound(Common.SoundDing, true);
    }

    void FixedUpdate()
    {
       
        if (!isAction)
            return;
        if (IsMoveToTop)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this still gives 0.7
            // units per second.
            rb.MovePosition(rb.position + Vector2.up * Time.deltaTime * 0.7f);
        }
        else
        {
            rb.MovePosition(rb.position + Vector2.up * Time.deltaTime * 0.7f * -1);
        }
    }
  

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider.tag.Equals("Block_Point_Special"))
            return;
        SoundManager.PlaySound(Common.SoundDing, true);
        isAction = false;
        IsMoveToTop = !IsMoveToTop;
        if (!IsMoveToTop)
            transform.localScale = new Vector3(1.3f, -1.3f, 1f);
        else
            transform.localScale = new Vector3(1.3f, 1.3f, 1f);

    }
}
