/*
 * Teleports this object when it touches a collider tagged Common.CosmicDoor: an effect appears at
 * the door, and if a CosmicExit exists, the object is parked for half a second, then placed at the
 * exit with another effect.
 */
using System.Collections;
using UnityEngine;

public class ThrowCosmic : MonoBehaviour
{
	Rigidbody2D rb;

	void Start()
    {
		rb = GetComponent<Rigidbody2D>();
	}
    private void OnTriggerEnter2D(Collider2D collider)
    {
		if (!collider.tag.Equals(Common.CosmicDoor)) return;

		Instantiate(GamePlayManagers.Instance.ThroughtCosmicEffect, GamePlayManagers.Instance.CosmicDoor.transform.position, Quaternion.Euler(Vector3.zero));

		if (GamePlayManagers.Instance.CosmicExit != null)
		{
			StartCoroutine(IESetPositionItemThrowCosmic());
		}
	}
	IEnumerator IESetPositionItemThrowCosmic()
	{
		transform.position = new Vector3(0, 8.6f, 0);
        yield return new WaitForSeconds(.5f);

        // Clearing velocity and spin after the wait makes it leave the exit at rest, whatever
        // speed it entered with.
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;

        transform.rotation = Quaternion.identity;

		SoundManager.PlaySound("WORMHOLE", true);

		transform.position = GamePlayManagers.Instance.CosmicExit.transform.position;
		Instantiate(GamePlayManagers.Instance.ThroughtCosmicEffect, transform.position, Quaternion.Euler(Vector3.zero));
	}
}
