using UnityEngine;

public class Explosion : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // The object exists for only 0.05 s after Start, which is about two or three steps at a
        // 0.02 s physics step.
        Destroy(this.gameObject, 0.05f);
	}
}
