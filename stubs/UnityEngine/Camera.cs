// Stand-in for UnityEngine.Camera (the engine's view): nothing is drawn; screen, viewport and world
// points map through the camera's pose and Screen.width/height as the engine maps them.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float aspectValue;
        private bool aspectSet;

        public bool orthographic;
        public float orthographicSize = 5f;
        // Vertical, in degrees.
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        // Width over height; the screen's unless set.
        public float aspect
        {
            get
            {
                if (aspectSet)
                {
                    return aspectValue;
                }
                return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
            }
            set
            {
                aspectValue = value;
                aspectSet = true;
            }
        }

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.AllObjects())
                {
                    if (!go.active || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    Camera cam = go.GetComponent(typeof(Camera)) as Camera;
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        // Half width and half height of the view at distance 1 (perspective) or in world units (orthographic).
        private Vector2 HalfExtent()
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        // From the point on the near plane, through the pixel (perspective) or along forward (orthographic).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = Screen.width > 0 ? position.x / Screen.width : 0f;
            float vy = Screen.height > 0 ? position.y / Screen.height : 0f;
            Vector2 half = HalfExtent();
            float sx = (2f * vx - 1f) * half.x;
            float sy = (2f * vy - 1f) * half.y;
            Quaternion rot = transform.rotation;
            Vector3 pos = transform.position;
            if (orthographic)
            {
                return new Ray(pos + rot * new Vector3(sx, sy, nearClipPlane), rot * Vector3.forward);
            }
            Vector3 dir = rot * new Vector3(sx, sy, 1f);
            return new Ray(pos + dir * nearClipPlane, dir);
        }

        // x and y from 0 to 1 across the view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent();
            float px = local.x / half.x;
            float py = local.y / half.y;
            if (!orthographic)
            {
                px /= local.z;
                py /= local.z;
            }
            return new Vector3((px + 1f) * 0.5f, (py + 1f) * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
