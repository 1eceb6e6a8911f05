/*
 * Plays the bounce sound whenever anything collides with this object's 2D collider.
 */
using UnityEngine;

public class Spring : MonoBehaviour
{
    void OnCollisionEnter2D(Collision2D collision)
    {
        SoundManager.PlaySound("BOUNCE", true);
    }
}
