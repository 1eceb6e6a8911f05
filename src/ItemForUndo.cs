/*
 * Records an object's starting position and can put it back, reactivating it, resetting any
 * TimeFireManager timer and stopping its Rigidbody2D.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemForUndo : MonoBehaviour
{
	private Rigidbody2D rb2D;
	private List<Vector3> lstTf;
	// Use this for initialization
	private void Start()
	{
		lstTf = new List<Vector3>();
		SaveStateItem();
	}

	private void RegisterListener()
	{
	}

	/// <summary>
	/// Private and called only from Start, so the list holds the start position and every undo
	/// returns there.
	/// </summary>
	private void SaveStateItem()
	{
		lstTf.Add(transform.position);
		Debug.Log("Save Item : " + gameObject.name);
	}

	/// <summary>
	/// Needs Start to have run; on an empty list the index would be -1.
	/// </summary>
	public void UndoItem()
	{
		// The first saved state, the start, stays as the floor.
		var tf = lstTf[lstTf.Count - 1];
		if (lstTf.Count > 1)
		{
			lstTf.RemoveAt(lstTf.Count - 1);
		}

		if (!gameObject.activeSelf)
		{
			gameObject.SetActive(true);
			// A re-enabled object with a fire timer restarts idle with its full time.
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
