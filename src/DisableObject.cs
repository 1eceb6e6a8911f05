using UnityEngine;

/// <summary>
/// Has no behaviour of its own. Both callbacks are empty.
/// </summary>
public class DisableObject : MonoBehaviour {
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
