/*
 * Sequences the fire effect's particles on scaled time: smoke starts at 1 s, fire stops at 2 s and
 * smoke stops at 3 s. The object is destroyed 6 s after that, at 9 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodFireEffect : MonoBehaviour
{
    public GameObject FireParticle;
    public GameObject SmokeParticle;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(IEWoodFireTime());
    }

    private IEnumerator IEWoodFireTime()
    {
        yield return new WaitForSeconds(1f);
        SmokeParticle.SetActive(true);
        yield return new WaitForSeconds(1f);
        FireParticle.SetActive(false);
        yield return new WaitForSeconds(1f);
        SmokeParticle.SetActive(false);
        Destroy(this.gameObject, 6f);
    }
}
