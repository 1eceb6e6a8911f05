/*
 * Melts like plain ice but leaves an object behind: after the steam and smoke it waits 2 scaled
 * seconds, spawns ObjInstance at its position with no parent so the spawn stays visible, then
 * hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IceCoin : MonoBehaviour, IAction
{
	public GameObject ObjInstance;
	public void Action()
	{
		SoundManager.PlaySound("STEAM", true);
		var obj = Instantiate(GamePlayManagers.Instance.IceSmokeEffect, this.transform.position, Quaternion.Euler(Vector3.zero));
		obj.transform.SetParent(this.transform);
		StartCoroutine(IEInstanceCoin());
	}

	private IEnumerator IEInstanceCoin()
	{
		yield return new WaitForSeconds(2f);
		Instantiate(ObjInstance, this.transform.position, Quaternion.Euler(Vector3.zero));
		gameObject.SetActive(false);
	}
}
