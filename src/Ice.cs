/*
 * Melts when its action runs: plays a steam sound, attaches a smoke effect to the ice and hides
 * the ice after 2 seconds of scaled time, hiding the child smoke with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ice : MonoBehaviour, IAction
{
	public void Action()
	{
		SoundManager.PlaySound("STEAM", true);
		var obj = Instantiate(GamePlayManagers.Instance.IceSmokeEffect, this.transform.position, Quaternion.Euler(Vector3.zero));
		obj.transform.SetParent(this.transform);
		StartCoroutine(IEDeactiveObj());
	}

	private IEnumerator IEDeactiveObj()
	{
		yield return new WaitForSeconds(2f);
		gameObject.SetActive(false);
	}
}
