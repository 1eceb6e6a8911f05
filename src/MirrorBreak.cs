/*
 * Breakable mirror. When the summed contact impulse is high enough, it spawns BreakMirrorEffect
 * with its own position, rotation and scale. It then plays a shatter sound, increments
 * Common.SizeUndo and deactivates itself.
 */
using UnityEngine;

public class MirrorBreak : MonoBehaviour
{
    public float ForceBreak;
    public GameObject BreakMirrorEffect;
    private BoxCollider2D box;
    // Use this for initialization
    void Start()
    {
        box = GetComponent<BoxCollider2D>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        var force = 0f;
        foreach (var point in col.contacts)
        {
            force += point.normalImpulse;
        }

        // On first contact, a total of exactly 0 also breaks it. So a touch reporting no impulse
        // shatters the mirror, while an impulse between 0 and ForceBreak does not.
        if (force > ForceBreak || force == 0)
        {
            var sp = Instantiate(BreakMirrorEffect, this.transform.position, this.transform.localRotation);
            sp.GetComponent<Transform>().localScale = this.transform.localScale;
            SoundManager.PlaySound("SHATTER", true);
            Common.SizeUndo++;
            gameObject.SetActive(false);
        }
    }
    private void OnCollisionStay2D(Collision2D collision)
    {
        var force = 0f;
        foreach (var point in collision.contacts)
        {
            force += point.normalImpulse;
        }

        // While contact lasts only the threshold is checked, so a push that keeps growing across
        // physics steps can still break it.
        if (force > ForceBreak)
        {
            var sp = Instantiate(BreakMirrorEffect, this.transform.position, this.transform.localRotation);
            sp.GetComponent<Transform>().localScale = this.transform.localScale;
            SoundManager.PlaySound("SHATTER", true);
            Common.SizeUndo++;
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
    }
}
