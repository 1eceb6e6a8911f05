using UnityEngine;

/// <summary>
/// Has no behaviour of its own. Update is empty.
/// </summary>
public class BallSand : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

    void Update()
    {

    }


}
