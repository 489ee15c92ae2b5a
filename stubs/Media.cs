// Stand-in for Unity: the UI, TextMeshPro, audio, rendering and timeline pieces that the scripts use.
// The console is the screen and the speaker; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        event Action<T0> listeners;

        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A control whose value raises onValueChanged when it changes.
    /// </summary>
    public class ValueControl<T> : Component
    {
        T current;
        public readonly Events.UnityEvent<T> onValueChanged = new Events.UnityEvent<T>();

        public T value
        {
            get => current;
            set
            {
                if (Equals(current, value))
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : ValueControl<float> { }

    public class Image : Component
    {
        public float fillAmount = 1;
    }
}

namespace TMPro
{
    public class TMP_Dropdown : UnityEngine.UI.ValueControl<int> { }

    public class TMP_Text : UnityEngine.Component
    {
        string current;

        public string text
        {
            get => current;
            set
            {
                current = value;
                Console.WriteLine($"{gameObject.name}: {value}");
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>
    /// Plays until its clip's length has passed in real time, or until stopped.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && (loop || Engine.clock - startedAt < clip.length);

        public void Play()
        {
            PlayOneShot(clip);
            playing = true;
            startedAt = Engine.clock;
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
        public void Stop() => playing = false;
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class ParticleSystem : Component { }

    /// <summary>
    /// Draws nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Playables
{
    /// <summary>
    /// A timeline as a list of signals, each raised at its time in seconds.
    /// </summary>
    public class PlayableAsset : Object
    {
        public readonly List<(float time, Action raise)> signals = new List<(float, Action)>();
    }

    /// <summary>
    /// Raises the asset's signals as the scaled frame clock passes their times.
    /// </summary>
    public class PlayableDirector : MonoBehaviour
    {
        PlayableAsset asset;
        float time;

        public void Play(PlayableAsset playable)
        {
            asset = playable;
            time = 0;
        }

        void Update()
        {
            if (asset == null)
                return;
            float before = time;
            time += Time.deltaTime;
            foreach (var (at, raise) in asset.signals)
                if (at >= before && at < time)
                    raise();
        }
    }
}
