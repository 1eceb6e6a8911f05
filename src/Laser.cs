/*
 * Draws a 2D laser as a LineRenderer polyline. Each frame DrawRay resets the line to this object's
 * position, and subclasses then call RayCast2D. RayCast2D raycasts against layerMask, reflects
 * recursively off colliders tagged "Mirrors" and adds one vertex per bounce. Where the chain ends
 * on a non-mirror hit, it calls that collider's IHitReceiver, may post Laser_Exit_Cosmic and moves
 * a single hit effect to the end point, unless IsNotRayHitEvent is set. _count is shared by
 * DrawRay and the recursion, so DrawRay must run before each RayCast2D pass.
 */
using UnityEngine;
using ObserverPattern;
using UnityEngine.U2D;

public class Laser : MonoBehaviour
{
    /// <summary>
    /// Cap on mirror bounces per frame: with 3, at most three reflection vertices are added before
    /// the line is closed.
    /// </summary>
    [Range(1, 40)]
    [SerializeField]
    private int _maxIterations = 3;
    [SerializeField]
    private float _maxDistance = 10;
    public LineRenderer lineRenderer;
    private Ray2D ray2D;
    private RaycastHit2D raycastHit2D;
    private Vector2 inDirection;
    private int _count = 0;
    public LayerMask layerMask;
    public DirectionLaser directionLaser;
    public int nReflections = 2;
    //cosmic door
    private bool isHitCosmicDoor = false;
    public LaserPool LaserClone;
    //count Reflection effect
    public int Count_Reflection = 0;

    public LaserLightEffect LaserLightEffectClone;
    public Vector2 RayDirection;
    //khong event rayhit neu dang dung laser pool va laserlight sua kan vi laser pool co the bi bat boi 1 Mirro hoac routing teleport dan den goi event
    //dang khac voi Start la cai nay check bang if trong RayHit
    public bool IsNotRayHitEvent = false;
    //hit cosmic effect
    public GameObject HitEffect;
    public GameObject hitEffectClone;
    public Vector3 lastLaserPoint;
    public virtual void Start()
    {
        lastLaserPoint = transform.position;   
        Count_Reflection = 0;
        lineRenderer = GetComponent<LineRenderer>();
    }

    public virtual void Update()
    {
        DrawRay();
    }

    public virtual void DrawRay()
    {
        // Resetting _count here lets RayCast2D index its vertices from 1; without it the line
        // would keep growing across frames.
        _count = 0;
        lineRenderer.positionCount = 1;
        lineRenderer.SetPosition(0, transform.position);
    }

    public void RayCast2D(Ray2D ray)
    {
        raycastHit2D = Physics2D.Raycast(ray.origin, ray.direction, _maxDistance, layerMask);

        // A bounce happens only while _count is below _maxIterations; with 3, the fourth mirror
        // hit takes the else branch and the line ends on that mirror.
        if (raycastHit2D && _count <= _maxIterations - 1 && raycastHit2D.collider.tag == "Mirrors")
        {
            _count++;
            Vector2 inDir = Vector2.Reflect(ray.direction, raycastHit2D.normal);
            // Growing positionCount by one before SetPosition keeps the index _count valid.
            lineRenderer.positionCount = _count + 1;
            lineRenderer.SetPosition(_count, raycastHit2D.point);


            RayCast2D(new Ray2D(raycastHit2D.point, inDir));
        }
        else
        {
            // The closing segment always uses index _count + 1, holding either the hit point or
            // the ray's end at _maxDistance.
            lineRenderer.positionCount = _count + 2;
            if (raycastHit2D)
            {
                lineRenderer.SetPosition(_count + 1, raycastHit2D.point);

                if (IsNotRayHitEvent == false)
                {

                    IHitReceiver hitReceiver = raycastHit2D.collider.GetComponent<IHitReceiver>();
                    if (hitReceiver != null)
                    {
                        hitReceiver.RayHit(ray, gameObject);
                        // A receiver tagged Common.CosmicDoor gets RayHit without the exit event;
                        // any other receiver, or a collider with no receiver, posts
                        // Laser_Exit_Cosmic with this laser as instigator.
                        if (raycastHit2D.collider.tag.Equals(Common.CosmicDoor) == false)
                        {
                            var messager1 = new GameDataMessenger();
                            messager1.instigator = this.gameObject;
                            this.PostEvent(EventID.Laser_Exit_Cosmic, messager1);
                        }
                    }
                    else
                    {
                        var messager = new GameDataMessenger();
                        messager.instigator = this.gameObject;
                        this.PostEvent(EventID.Laser_Exit_Cosmic, messager);
                    }

                    // A single hit effect is spawned on the first hit and then only moved, so
                    // later frames do not spawn more; it is skipped entirely when IsNotRayHitEvent
                    // is set.
                    if (hitEffectClone == null)
                    {
                        hitEffectClone = HitEffect.Spawn(raycastHit2D.point);
                    }
                    else
                    {
                        hitEffectClone.transform.position = raycastHit2D.point;
                    }
                }
            }
            else
            {
                // On a miss, the line runs the full _maxDistance along the last ray direction.
                lineRenderer.SetPosition(_count + 1, ray.GetPoint(_maxDistance));
            }


        }
    }
}
