using System.Collections.Generic;
using UnityEngine;

public class ItemForUndo : MonoBehaviour
{
	private Rigidbody2D rb2D;
	private List<Vector3> lstTf;
	// Use this for initialization
	private void Start()
	{
	}

	private void RegisterListener()
	{
	}

	private void SaveStateItem()
	{
		lstTf.Add(transform.position);
		Debug.Log("Save Item : " + gameObject.name);
	}

	public void UndoItem()
	{
		var tf = lstTf[Common.SizeUndo - 1];
		lstTf.RemoveAt(Common.SizeUndo - 1);

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			var timeFire = GetComponent<TimeFireManager>();
			if (timeFire != null)
			{
				timeFire.isAction = false;
				timeFire.timeRemain = timeFire.TimeFire;
			}
		}

        var rb = GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            rb.velocity = Vector2.zero;
        }

        transform.position = tf;
	}
}
