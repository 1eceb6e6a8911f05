/*
 * Moves a platform vertically after IAction.Action starts it, stepping its Rigidbody2D at 0.45
 * units per second in FixedUpdate until it touches a trigger tagged BlockPoint. There it stops,
 * reverses direction and flips the sprite upside down by negating the y scale, so each Action call
 * moves it one leg.
 */
using UnityEngine;

public class ElevatorMoveVertical : MonoBehaviour ,IAction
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
    void HandlerElevator() {
        // Setting this again while the platform is already moving changes nothing but the sound
        // played below.
        isAction = true; ;
        SoundManager.PlaySound(Common.SoundDing, true);

    }
    void FixedUpdate()
    {
        if (!isAction)
            return;
        if (IsMoveToTop)
        {
            rb.MovePosition(rb.position + Vector2.up * Time.fixedDeltaTime * 0.45f);
        }
        else
        {
            rb.MovePosition(rb.position + Vector2.up * Time.fixedDeltaTime * 0.45f * -1);
        }
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (!collider.tag.Equals("BlockPoint"))
            return;
        SoundManager.PlaySound(Common.SoundDing, true);
        isAction = false;
        // The flipped direction is used only when the next Action sets isAction again.
        IsMoveToTop = !IsMoveToTop;
        if (!IsMoveToTop)
            transform.localScale = new Vector3(1.3f, -1.3f, 1f);
        else
            transform.localScale = new Vector3(1.3f, 1.3f, 1f);

    }
}
