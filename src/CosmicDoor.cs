/*
 * Start resets Common.Count_Laser to zero. Each laser ray hit posts Laser_Hit_Cosmic with the ray
 * direction and the object that caused the hit.
 */
using UnityEngine;

public class CosmicDoor : MonoBehaviour, IHitReceiver
{
	// Use this for initialization
	void Start ()
	{
        Common.Count_Laser = 0;
    }
    public void RayHit(Ray2D hit, GameObject instigator)
    {
        GameDataMessenger dt = new GameDataMessenger();
        dt.Direction = hit.direction;
        dt.instigator = instigator;
        this.PostEvent(EventID.Laser_Hit_Cosmic, dt);
    }
}
