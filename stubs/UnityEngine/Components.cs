// Stand-in for Unity's renderers, camera, animator, audio source, text mesh and particle system:
// each keeps the state that the scripts set and read; nothing is drawn, played or animated.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingLayerID;
        public int sortingOrder;
        /// <summary>The size of the art, which the host sets; the bounds sit at the object.</summary>
        public Vector3 size = new Vector3(1, 1, 0);
        internal bool visible;
        Material sharedMaterial;

        public Bounds bounds { get { return new Bounds(transform.position, size); } }

        public Material material
        {
            get { return sharedMaterial ?? (sharedMaterial = new Material()); }
        }
    }

    public class SpriteRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>For an orthographic camera looking down z, screen pixels to the world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
        }
    }

    public struct AnimatorStateInfo
    {
        /// <summary>No clip plays here, so a state lasts no time.</summary>
        public float length;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public bool playing = true;
        readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public bool GetBool(string name) { return Get(name, false); }
        public int GetInteger(string name) { return Get(name, 0); }
        public float GetFloat(string name) { return Get(name, 0f); }

        T Get<T>(string name, T fallback)
        {
            object value;
            return parameters.TryGetValue(name, out value) && value is T ? (T)value : fallback;
        }

        public void Stop()
        {
            playing = false;
        }

        /// <summary>
        /// layerIndex is ignored and only length exists, always 0, whereas Unity's state info also
        /// carries normalizedTime and the state hashes.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        /// <summary>The parameters as name=value, for the host's show.</summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> p in parameters)
            {
                text.Append(p.Key).Append('=').Append(p.Value).Append(' ');
            }
            return text.ToString().TrimEnd();
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        bool playingNow, paused;

        public bool isPlaying { get { return playingNow; } }

        public void Play()
        {
            playingNow = true;
            paused = false;
        }

        public void Stop()
        {
            playingNow = paused = false;
        }

        public void Pause()
        {
            paused = playingNow || paused;
            playingNow = false;
        }

        public void UnPause()
        {
            playingNow = playingNow || paused;
            paused = false;
        }
    }
}
