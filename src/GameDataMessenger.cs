using UnityEngine;

/// <summary>
/// 
/// For Message
/// 
/// </summary>
public class GameDataMessenger
{
    public Vector2 Direction;
    public GameObject instigator;
}
