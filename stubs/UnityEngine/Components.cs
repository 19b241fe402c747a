// Stand-in for the Unity engine (not the engine itself): the components that the game's scripts
// use, holding their values. There is no physics or rendering: nothing moves a body by itself.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
    }

    public class PolygonCollider2D : Component
    {
    }

    public class BoxCollider : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        public float startLifetime;
    }

    public class Light : Component
    {
        public Color color;
    }

    public class Collision2D
    {
        // The other body.
        public GameObject gameObject;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        // Carried out at the end of the frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.pending = sceneName;
        }
    }
}
