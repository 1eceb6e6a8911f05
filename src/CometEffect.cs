/*
 * From Start onward, calls Spawn on the Comet object with this transform every four seconds.
 */
using UnityEngine;
using System.Collections;

public class CometEffect : MonoBehaviour {
    public GameObject Comet;
	// Use this for initialization
	void Start () {
        StartCoroutine(IESpawCometEffect());
    }
	
    IEnumerator IESpawCometEffect()
    {
        // The loop runs until the coroutine is stopped, for example when the object is deactivated
        // or destroyed.
        while (true)
        {
            yield return new WaitForSeconds(4);
            Comet.Spawn(transform);
        }
    }
}
