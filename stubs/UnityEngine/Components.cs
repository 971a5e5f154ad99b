// Stand-in for Unity: Canvas, CanvasGroup, Camera and the 2D colliders (state only, no physics).
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode
    {
        ScreenSpaceOverlay,
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }

        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        private const float OrthographicSize = 5f;

        /// <summary>
        /// Any enabled camera qualifies in this stub, whereas Unity's Camera.main returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(go => go.live).SelectMany(go => go.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);

        // An orthographic camera: the screen's height spans twice the size, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = OrthographicSize;
            float halfWidth = OrthographicSize * Screen.width / Screen.height;
            Vector3 at = this.transform.position;
            return new Vector3(
                at.x + (position.x / Screen.width * 2 - 1) * halfWidth,
                at.y + (position.y / Screen.height * 2 - 1) * halfHeight,
                at.z + position.z);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision2D
    {
    }
}
