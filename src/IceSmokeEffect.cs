using UnityEngine;
using Random = UnityEngine.Random;

public class IceSmokeEffect : MonoBehaviour
{
	// Use this for initialization
	private void Start()
	{
		Destroy(gameObject, 6f);
	}
}
