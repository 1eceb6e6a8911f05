/*
 * Keeps one splash sprite object alive across scene loads as a static singleton, and hides its
 * sprite renderer 0.3 seconds after it starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public static SplashScreen Instance { get; set; }

    SpriteRenderer Splash;

	private void Awake()
	{
		// Any later copy is destroyed so Instance keeps pointing at the first one.
		if (SplashScreen.Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			SplashScreen.Instance = this;
			DontDestroyOnLoad(gameObject);
		}

        Splash = GetComponent<SpriteRenderer>();
    }
    private void Start()
    {
        StartCoroutine(DisableFlashAfterTime());
    }

    IEnumerator DisableFlashAfterTime()
    {
        yield return new WaitForSeconds(.3f);

        Splash.enabled = false;
    }
}
