using UnityEngine;

public class ExplosionEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The visual effect is destroyed after 6 seconds rather than being recycled.
        Destroy(this.gameObject, 6f);
	}
}
