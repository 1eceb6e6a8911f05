using UnityEngine;

public class Coin : MonoBehaviour, IAction
{	

    /// <summary>
    /// Each trigger adds one star and one to SizeUndo, then hides the coin.
    /// </summary>
    public void Action()
    {
        this.PostEvent(EventID.Shake_Camera);
        GamePlayManagers.Instance.CurrentStar++;
        SoundManager.PlaySound("EXPLODE", true);
        Instantiate(GamePlayManagers.Instance.ExplosionEffect,this.transform.position,Quaternion.Euler(Vector3.zero));
        Common.SizeUndo++;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Summed contact impulse above 1 plays the coin thud. For example, 0.7 + 0.4 = 1.1.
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
            SoundManager.PlaySound("THUD-COIN", true);
        }
    }
}
