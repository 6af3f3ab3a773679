// Stands in for the Unity engine: Camera (fields kept, projection math for the 1280x720 screen).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { s_All.Add(this); }

        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All) if (c && c.isActiveAndEnabled && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera current => main;
        public static Camera[] allCameras => s_All.FindAll(c => c && c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        /// <summary>
        /// The setter drops the value, where Unity changes rect to match.
        /// </summary>
        public Rect pixelRect { get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); set { } }
        public int pixelWidth => (int)(rect.width * Screen.width);
        public int pixelHeight => (int)(rect.height * Screen.height);
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public DepthTextureMode depthTextureMode { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }
        /// <summary>
        /// Unity negates z here, since camera space looks down negative z; this stub returns the
        /// transform's matrix unchanged.
        /// </summary>
        public Matrix4x4 worldToCameraMatrix => transform.worldToLocalMatrix;
        public Matrix4x4 cameraToWorldMatrix => transform.localToWorldMatrix;

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = transform.InverseTransformPoint(position);
            Vector2 half = new Vector2(pixelWidth * 0.5f, pixelHeight * 0.5f);
            if (orthographic) return new Vector3(half.x + v.x / (orthographicSize * aspect) * half.x, half.y + v.y / orthographicSize * half.y, v.z);
            float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (v.z == 0f) return new Vector3(half.x, half.y, 0f);
            return new Vector3(half.x + v.x / (v.z * t * aspect) * half.x, half.y + v.y / (v.z * t) * half.y, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector2 half = new Vector2(pixelWidth * 0.5f, pixelHeight * 0.5f);
            float nx = (p.x - half.x) / half.x, ny = (p.y - half.y) / half.y;
            Vector3 local = orthographic
                ? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z)
                : new Vector3(nx * p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * aspect, ny * p.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), p.z);
            return transform.TransformPoint(local);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p) => ScreenToWorldPoint(new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z));
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 o = transform.position;
            return new Ray(o, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - o);
        }
        public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(ViewportToScreenPoint(p));
        /// <summary>
        /// Draws nothing; Unity renders the camera's view immediately.
        /// </summary>
        public void Render() { }
        public void ResetAspect() { aspect = (float)Screen.width / Screen.height; }
        public void ResetProjectionMatrix() { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
    }
}
