/*
 * Acts as a level's goal: its eye and effect sprites pulse between alpha 0 and 1 over one second,
 * each finished tween starting the reverse. Action shakes the camera, explodes, hides the object
 * and, a second later, posts GameWin and destroys it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ObserverPattern;

public class Target : MonoBehaviour, IAction
{
    bool isAction;

	public SpriteRenderer EyeGreen;
	public SpriteRenderer Effect;

	bool isFadingIn;
	void Start()
    {
		EffectTarget();

		isFadingIn = true;
	}

	void EffectTarget()
	{
		isFadingIn = !isFadingIn;

		EyeGreen.DOFade((isFadingIn) ? 1 : 0, 1);
        Effect.DOFade((isFadingIn) ? 1 : 0, 1).OnComplete(() => {
            EffectTarget();
        });
    }
    public void Action()
    {
		this.PostEvent(EventID.Shake_Camera);

		SoundManager.PlaySound("EXPLODE", true);

		Instantiate(GamePlayManagers.Instance.ExplosionEffect, transform.position, Quaternion.Euler(Vector3.zero));

		// Parts are switched off instead of destroying the object now, because the win coroutine
		// needs it alive for one more second.
		GetComponent<SpriteRenderer>().enabled = false;
		GetComponent<PolygonCollider2D>().enabled = false;

		SpriteRenderer[] lstSprite = GetComponentsInChildren<SpriteRenderer>();
		foreach (var item in lstSprite)
		{
			item.enabled = false;
		}

		StartCoroutine(IEShowPopupWin());
    }
	IEnumerator IEShowPopupWin()
	{
        yield return new WaitForSeconds(1);

        this.PostEvent(EventID.GameWin);

        Destroy(gameObject);
    }
}
