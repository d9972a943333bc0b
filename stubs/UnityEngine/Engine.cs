// Stand-in for the Unity engine: time, preferences, log, assets, 2D colliders, animator, audio and WWW.
// Nothing is drawn and no physics engine runs: these keep what they are told.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds) => seconds = _seconds;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run, unlike Unity, which stores them on the device
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string _key) => prefs.TryGetValue(_key, out object v) ? (int)v : 0;
        public static float GetFloat(string _key) => prefs.TryGetValue(_key, out object v) ? (float)v : 0f;
        public static string GetString(string _key) => prefs.TryGetValue(_key, out object v) ? (string)v : "";
        public static void SetInt(string _key, int _value) => prefs[_key] = _value;
        public static void SetFloat(string _key, float _value) => prefs[_key] = _value;
        public static void SetString(string _key, string _value) => prefs[_key] = _value;
    }

    public static class Debug
    {
        public static void Log(object _message) => Console.WriteLine(_message);
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Always Android here, whatever machine runs the code, unlike Unity, which reports the
        /// platform actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void OpenURL(string _url) => Console.WriteLine("Open URL: " + _url);
    }

    public static class Resources
    {
        public static Object Load(string _path) => Host.resources.TryGetValue(_path, out Object asset) ? asset : null;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask _mask) => _mask.value;
        public static implicit operator LayerMask(int _value) => new LayerMask { value = _value };
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // How far a point is from the box around the object's position; 0 inside it.
        internal float Distance(Vector2 _point)
        {
            Vector2 centre = transform.position;
            float dx = Math.Max(Math.Abs(_point.x - centre.x) - size.x / 2f, 0f);
            float dy = Math.Max(Math.Abs(_point.y - centre.y) - size.y / 2f, 0f);
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only box colliders count, measured around the object's position with no offset, scale or
        /// rotation, whereas Unity's OverlapCircle tests every 2D collider shape.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 _point, float _radius, int _layerMask) =>
            Host.objects.Where(o => o.activeInHierarchy && ((1 << o.layer) & _layerMask) != 0)
                .SelectMany(o => o.components.OfType<BoxCollider2D>())
                .FirstOrDefault(b => b.enabled && b.Distance(_point) <= _radius);
    }

    public class Animator : Behaviour
    {
        // Set by the host: the method that a state's clip calls as its animation event.
        public Dictionary<string, string> events = new Dictionary<string, string>();

        public string state { get; private set; }

        public void Play(string _stateName)
        {
            state = _stateName;
            if (events.TryGetValue(_stateName, out string method))
            {
                // The event method is sent at once here, whereas Unity calls an animation event
                // when the playing clip reaches its time.
                gameObject.SendMessage(method);
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        public void Play() => Console.WriteLine(FormattableString.Invariant($"[sound] {clip.name}, volume {volume:0.##}{(loop ? ", looped" : "")}"));

        public static void PlayClipAtPoint(AudioClip _clip, Vector3 _position) => Console.WriteLine("[sound] " + _clip.name);
    }

    /// <summary>
    /// A real HTTP GET, so that the machine's http_proxy setting applies. A coroutine that yields it
    /// goes on once the download has ended.
    /// </summary>
    public class WWW
    {
        private readonly Task<string> download;
        private string failure;

        public WWW(string _url)
        {
            download = Get(_url);
        }

        public bool isDone => download.IsCompleted;
        public string text => Wait() && failure == null ? download.Result : "";
        public string error => Wait() ? failure : null;

        private async Task<string> Get(string _url)
        {
            try
            {
                using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage response = await client.GetAsync(_url);
                if (!response.IsSuccessStatusCode)
                {
                    failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception e)
            {
                failure = e.Message;
                return "";
            }
        }

        internal bool Wait()
        {
            download.Wait();
            return true;
        }
    }
}
