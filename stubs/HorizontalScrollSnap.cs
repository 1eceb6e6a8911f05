// Stand-in for HorizontalScrollSnap (UI extensions): only the page it starts on.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : Behaviour
    {
        public int StartingScreen;
    }
}
