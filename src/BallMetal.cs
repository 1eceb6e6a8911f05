using UnityEngine;

public class BallMetal : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Adds up the normal impulse of all contacts. For example, contacts of 0.6 and 0.5 give 1.1,
    /// which plays the thud.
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
