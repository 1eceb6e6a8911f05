/*
 * Rotates a laser's background graphic in 90-degree steps, starting from the laser's direction and
 * advancing one step on each click release.
 */
using UnityEngine;

public class HandlerLaserFlip : MonoBehaviour
{
    public int direction;
    private Laser laser;
    public Transform Bg;

    // Use this for initialization
    private void Start()
    {
        laser = GetComponent<Laser>();
        // RIGHT, DOWN, LEFT and UP map to 0 to 3, and each step turns the graphic another -90
        // degrees about z.
        if (laser.directionLaser == DirectionLaser.RIGHT)
        {
            direction = 0;
        }
        else if (laser.directionLaser == DirectionLaser.DOWN)
        {
            direction = 1;
        }
        else if (laser.directionLaser == DirectionLaser.LEFT)
        {
            direction = 2;
        }
        else if (laser.directionLaser == DirectionLaser.UP)
        {
            direction = 3;
        }

        Flip();
    }

    private void Flip()
    {
        // Only Bg turns; the laser's own direction field is not changed here. The sound plays on
        // every flip, including the first one from Start.
        if (direction == 0)
        {
            Bg.localRotation = Quaternion.Euler(new Vector3(0, 0f, 0));
        }
        else if (direction == 1)
        {
            Bg.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
        else if (direction == 2)
        {
            Bg.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
        }
        else if (direction == 3)
        {
            Bg.localRotation = Quaternion.Euler(new Vector3(0, 0, -270));
        }

        SoundManager.PlaySound("LOGIC", true);
    }

    private void OnMouseUp()
    {
        direction++;
        // Wraps 3 back to 0, so four clicks return to the start.
        if (direction > 3) direction = 0;
        Flip();
    }
}
