// Stand-in for the Unity engine (UnityEngine): cameras, renderers, animation, sound, colliders, particles, physics, GUI layout and the Android Java bridge; they keep their state but draw, play and hit nothing, and there is no Java VM.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public bool orthographic { get; set; }

        public float orthographicSize { get; set; } = 5f;

        public float fieldOfView { get; set; } = 60f;

        public int cullingMask { get; set; } = -1;

        // Takes the other camera's settings, its place included.
        public void CopyFrom(Camera other)
        {
            backgroundColor = other.backgroundColor;
            orthographic = other.orthographic;
            orthographicSize = other.orthographicSize;
            fieldOfView = other.fieldOfView;
            cullingMask = other.cullingMask;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }

        // The first enabled camera tagged MainCamera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Object o in PlayerLoop.FindObjects(typeof(Camera), false))
                {
                    Camera camera = (Camera)o;
                    if (camera.enabled && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Half the view's width and height at one unit in front of the camera (or at any depth when orthographic).
        Vector2 HalfExtent()
        {
            float aspect = (float)Screen.width / Screen.height;
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfExtent();
            float depth = orthographic ? 1f : p.z;
            return new Vector3((p.x / (depth * half.x) + 1f) * 0.5f * Screen.width, (p.y / (depth * half.y) + 1f) * 0.5f * Screen.height, p.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return ScreenPointToRay(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }

        // The point at the viewport position (0 to 1 across the view) and at the given depth in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfExtent();
            float depth = orthographic ? 1f : position.z;
            Vector3 local = new Vector3((position.x * 2f - 1f) * half.x * depth, (position.y * 2f - 1f) * half.y * depth, position.z);
            return transform.position + transform.rotation * local;
        }

        // The point at the screen position, position.z units in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Ray ray = ScreenPointToRay(position);
            return ray.origin + ray.direction * position.z;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = HalfExtent();
            float x = (position.x / Screen.width * 2f - 1f) * half.x;
            float y = (position.y / Screen.height * 2f - 1f) * half.y;
            Quaternion r = transform.rotation;
            if (orthographic)
            {
                return new Ray(transform.position + r * new Vector3(x, y, 0f), r * Vector3.forward);
            }
            return new Ray(transform.position, r * new Vector3(x, y, 1f));
        }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
        }
    }

    public static class Physics
    {
        // There are no physics here: a ray hits nothing.
        public static bool Raycast(Ray ray, float maxDistance)
        {
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;

        public Material material { get; set; } = new Material();

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
    }

    // Plays no animation; it keeps the state it was told to play.
    public class Animator : Behaviour
    {
        AnimatorStateInfo m_State;

        // The controller asset is art: a blank one, whose one clip lasts no time.
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

        public void Play(string stateName)
        {
            m_State.fullPathHash = stateName.GetHashCode();
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Play(stateName);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            m_State.fullPathHash = stateNameHash;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return m_State;
        }

        public void Stop()
        {
        }
    }

    public class Animation : Behaviour
    {
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; } = { new AnimationClip() };
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    // There are no physics here: colliders keep their settings, and a ray hits none of them.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;

        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange,
    }

    // A body under physics; there are no physics here, so forces move nothing.
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;

        public Vector3 position { get; set; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
        }
    }

    public class ParticleSystem : Component
    {
    }

    public static class GUILayout
    {
        // OnGUI is never called here; nothing is laid out.
        public static void Space(float pixels)
        {
        }

        public static bool Button(string text)
        {
            return false;
        }
    }

    // There is no Java VM off Android.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
            throw new InvalidOperationException("AndroidJavaObject: no Java VM on " + Application.platform);
        }

        public T Get<T>(string fieldName)
        {
            throw new InvalidOperationException("AndroidJavaObject: no Java VM");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new InvalidOperationException("AndroidJavaObject: no Java VM");
        }

        public void Call(string methodName, params object[] args)
        {
            throw new InvalidOperationException("AndroidJavaObject: no Java VM");
        }

        public T Call<T>(string methodName, params object[] args)
        {
            throw new InvalidOperationException("AndroidJavaObject: no Java VM");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
