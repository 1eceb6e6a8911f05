/*
 * Exposes a LaserPool field for assignment in the inspector and runs no logic of its own.
 */
using UnityEngine;
using System.Collections.Generic;

public class CosmicExit : MonoBehaviour
{
    public LaserPool laserPool;
    LaserPool laser;
    List<LaserPool> LstLaserPool;

    void Awake()
    {       
    }
}
