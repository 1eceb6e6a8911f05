using UnityEngine;

/// <summary>
/// Has no behaviour of its own. Both Unity callbacks are empty.
/// </summary>
public class BoxIce : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	
	}

    void Update()
    {

    }

}
