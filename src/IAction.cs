/// <summary>
/// What an item does when its TimeFireManager fires or a switch drives it.
/// </summary>
public interface IAction
{
    void Action();
}
