public enum GameState
{
    MENU,
    GAMEPLAY
}

public enum PopupState
{
    NONE,
    ALERT_NEW_WORLD_FROM_GAMEPLAY
}

public enum DirectionLaser
{
    RIGHT,
    DOWN,
    LEFT,
    UP
}
