using UnityEngine;

public class BoxMetal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Same rule as BallMetal: summed impulses above 1 play the steel thud.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        float force = 0;
        foreach (ContactPoint2D contact in collision.contacts)
        {
            force += contact.normalImpulse;
        }

        // chỗ này là áp lực nếu quá nhỏ thì k phát ra gì cả, nếu quá thì nó phát ra âm thanh , mục đích là tránh cho
        //mình k bị nhuễ âm thanh lung tung khi dồn vào nhau
        if (force > 1f)
        {
            SoundManager.PlaySound("THUD-STEEL", true);
        }
    }
}
