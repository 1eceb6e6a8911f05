/*
 * When triggered through IAction, plays the burn sound and spawns the fire effect here. Two scaled
 * seconds later it adds one to Common.SizeUndo and hides the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WoodFire : MonoBehaviour, IAction
{
    public void Action()
    {
        SoundManager.PlaySound("BURN", true);
        Instantiate(GamePlayManagers.Instance.FireWoodEffect, transform.position, Quaternion.Euler(Vector3.zero));
        StartCoroutine(IEDeactiveObj());
    }

    private IEnumerator IEDeactiveObj()
    {
        yield return new WaitForSeconds(2f);
        Common.SizeUndo++;
        this.gameObject.SetActive(false);
    }
}
