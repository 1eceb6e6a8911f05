/*
 * When triggered through IAction, plays a burn sound and attaches the shared fire effect. Two
 * seconds later it posts a camera-shake event, plays an explosion sound, spawns ExplosionObj and
 * the shared explosion effect, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour, IAction {
    public GameObject ExplosionObj;

    public void Action()
    {
        SoundManager.PlaySound("BURN", true);
        GameObject g = Instantiate(GamePlayManagers.Instance.FireWoodEffect, this.transform.position, Quaternion.identity);
        // Parented so the fire disappears along with the bomb when it is deactivated.
        g.transform.SetParent(this.transform);
        StartCoroutine(IEExlpsion());
    }
    IEnumerator IEExlpsion()
    {
        // WaitForSeconds uses scaled time, so a pause (timeScale 0) holds the fuse.
        yield return new WaitForSeconds(2);
        this.PostEvent(EventID.Shake_Camera);
        SoundManager.PlaySound("EXPLODE", true);
        Instantiate(ExplosionObj, this.transform.position, Quaternion.Euler(Vector3.zero));
        Instantiate(GamePlayManagers.Instance.ExplosionEffect, this.transform.position, Quaternion.Euler(Vector3.zero));
        this.gameObject.SetActive(false);
    }
}
