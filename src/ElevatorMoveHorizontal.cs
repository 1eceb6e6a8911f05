/*
 * Moves a platform sideways after IAction.Action starts it, stepping its Rigidbody2D at 0.45 units
 * per second in FixedUpdate. It stops on touching a trigger tagged BlockPoint, flips its direction
 * and mirrors the sprite by negating the x scale, so the next Action sends it back the other way.
 */
using UnityEngine;

public class ElevatorMoveHorizontal : MonoBehaviour, IAction
{
    public bool IsMoveToRight;
    private bool isActionElevator;
    Rigidbody2D rb;
    // Use this for initialization
    void Start()
    {
        isActionElevator = false;
        if (!IsMoveToRight)
            transform.localScale = new Vector3(-1.3f, 1.3f, 1f);
        rb = GetComponent<Rigidbody2D>();
    }

    public void Action()
    {
        HandlerElevator();

    }
    void HandlerElevator()
    {
        isActionElevator = true;
        SoundManager.PlaySound(Common.SoundDing, true);
    }

    void Update()
    {
  
    }
    void FixedUpdate() {
        if (!isActionElevator)
            return;

        if (IsMoveToRight)
        {
              // At the default 0.02 s fixed step this is 0.009 units per step.
              rb.MovePosition(rb.position + Vector2.right * Time.fixedDeltaTime*0.45f);
        }
        else
        {
            rb.MovePosition(rb.position + Vector2.right * Time.fixedDeltaTime * 0.45f*-1);
        }
    }
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider.tag.Equals("BlockPoint"))
            return;
        SoundManager.PlaySound(Common.SoundDing, true);
        // Stopping here means each Action moves the platform one leg; calling Action while it is
        // still moving only replays the sound.
        isActionElevator = false;
        IsMoveToRight = !IsMoveToRight;
        if (!IsMoveToRight)
            transform.localScale = new Vector3(-1.3f, 1.3f, 1f);
        else
            transform.localScale = new Vector3(1.3f, 1.3f, 1f);
    }
}
