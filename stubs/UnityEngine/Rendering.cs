// Stand-in for Unity's rendering and media types: renderers, sprites, textures, the camera, audio
// clips and canvas groups. Nothing is drawn; they hold the values the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    // In Unity a Renderer is a Component with its own enabled; a Behaviour gives the same here.
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour
    {
        readonly List<Vector3> positions = new List<Vector3>();
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count < value)
                {
                    positions.Add(Vector3.zero);
                }
                positions.RemoveRange(value, positions.Count - value);
            }
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Screen maps to world one to one.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}
