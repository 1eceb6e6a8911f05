/*
 * When triggered through IAction, destroys its own game object.
 */
using UnityEngine;

public class BallWood : MonoBehaviour, IAction
{

    public void Action()
    {
        Destroy(gameObject);
    }
}
