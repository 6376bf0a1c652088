// Stand-in for Unity's Camera and AudioListener: screen-to-world maths for orthographic and
// perspective cameras; nothing is rendered.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private Vector3 _lastPosition;
        private int _lastFrame = -1;
        private Vector3 _velocity;

        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public int cullingMask = -1;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// This is read-only here and taken from the whole screen, whereas Unity's aspect also has
        /// a setter and by default follows the camera's own viewport in pixels.
        /// </summary>
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>How far the camera moved since the last frame, per second.</summary>
        public Vector3 velocity
        {
            get
            {
                if (_lastFrame != Time.frameCount)
                {
                    _velocity = _lastFrame < 0 || Time.deltaTime <= 0f ? Vector3.zero : (transform.position - _lastPosition) / Time.deltaTime;
                    _lastFrame = Time.frameCount;
                    _lastPosition = transform.position;
                }
                return _velocity;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * ViewportLocal(position.x, position.y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : local.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            float halfW = halfH * aspect;
            return new Vector3((local.x / halfW + 1f) * Screen.width / 2f, (local.y / halfH + 1f) * Screen.height / 2f, local.z);
        }

        // A screen point in the camera's own axes, at the given distance in front of it.
        private Vector3 ViewportLocal(float sx, float sy, float distance)
        {
            float nx = sx / Screen.width * 2f - 1f;
            float ny = sy / Screen.height * 2f - 1f;
            float halfH = orthographic ? orthographicSize : distance * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Vector3(nx * halfH * aspect, ny * halfH, distance);
        }
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0
    }

    public class AudioListener : Behaviour
    {
    }

}
