/// <summary>
/// Events sent through ObserverPattern.EventDispatcher.
/// </summary>
public enum EventID
{
    Laser_Hit_Cosmic,
    Laser_Exit_Cosmic,
    GameWin,
    Shake_Camera,
    Buy_RemoveAds_Successful,
    Finish_Scroll_Snap,
    Choose_Swap,
    Disable_Swap
}
