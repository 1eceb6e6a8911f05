/*
 * Destroys its own GameObject 0.3 seconds after Start runs.
 */
using UnityEngine;

public class ThroughCosmicEffect : MonoBehaviour
{
    void Start()
    {
		// Passing gameObject, not this, removes the whole effect object.
		Destroy(gameObject, .3f);
    }
}
