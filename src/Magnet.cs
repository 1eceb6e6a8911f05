/*
 * Click-toggled magnet. While active it holds one spawned SuctionObj at its own position, with z
 * forced to 0; when switched off it destroys that object and swaps the sprite. A click also
 * advances the tutorial if the tutorial background is showing.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {
    public SpriteRenderer spr;
    public Sprite[] lstSpr;
    public bool isActive;
    public GameObject SuctionObj;

    private GameObject obj;
	// Use this for initialization
	void Start () {
        if (isActive)
        {
            obj = Instantiate(SuctionObj, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(Vector3.zero));
        }
        
    }

    private void OnMouseUp()
    {
        // The flag flips before the tutorial step, so the branch below acts on the new state.
        isActive = !isActive;
        SoundManager.PlaySound("MAGNET", true);
        if (GamePlayManagers.Instance.Tutorial.activeSelf == true)
        {
            if (GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().Bg.activeSelf == true)
            {
                GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().HandlerTutorial();
            }
            
        }

        if (isActive == true)
        {
            // lstSpr[0] is the active look and lstSpr[1] the inactive one.
            spr.sprite = lstSpr[0];
            obj = Instantiate(SuctionObj, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.Euler(Vector3.zero));
        }
        else {
            spr.sprite = lstSpr[1];
            Destroy(obj);
        }

        
        
    }
}
