/*
 * When triggered through IAction, plays a burn sound, attaches the shared fire effect as a child
 * and deactivates the box two seconds later.
 */
using UnityEngine;
using System.Collections;

public class BoxWood : MonoBehaviour, IAction
{

    public void Action()
    {
        SoundManager.PlaySound("BURN", true);
        GameObject g = Instantiate(GamePlayManagers.Instance.FireWoodEffect, this.transform.position, Quaternion.identity);
        g.transform.SetParent(this.transform);
        StartCoroutine(IEDeactiveObj());
    }

    IEnumerator IEDeactiveObj()
    {
        // Scaled time, so the countdown stops while timeScale is 0.
        yield return new WaitForSeconds(2);
        this.gameObject.SetActive(false);
        
    }

}
