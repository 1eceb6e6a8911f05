/*
 * A shard that starts with a small random spin, then fades out and destroys itself once timeToLive
 * runs out.
 */
using UnityEngine;

public class PieceMirrorBreak : MonoBehaviour
{
    private Rigidbody2D rb;   
    public float timeToLive;
    private SpriteRenderer rend;
    private Color color;
    private float alpha = 1f;
    // Use this for initialization
    void Start()
    {
        rb = this.GetComponent<Rigidbody2D>();
        rend = this.GetComponent<SpriteRenderer>();
        rb.AddTorque(Random.Range(-0.06f,0.06f));
        color = rend.color;
    }

    // Update is called once per frame
    void Update()
    {
        timeToLive -= Time.deltaTime;
        if (timeToLive <= 0)
        {
            // Each frame removes 5% of the remaining alpha, so from 1 it drops below 0.2 after
            // about 32 frames, regardless of frame time.
            alpha = Mathf.Lerp(alpha, 0, 0.05f);
            color.a = alpha;
            rend.color = color;
            if (alpha < 0.2f)
            {
                Destroy(this.gameObject);
            }
        }
       
    }
}
