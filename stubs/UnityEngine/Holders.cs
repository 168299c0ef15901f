// Stand-in for Unity's animation, audio, rendering, camera and light components: plain holders
// of the values set on them (no device, no renderer). Animator keeps its parameters and the
// state it was told to play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The state last played (by name hash).</summary>
        public int playedState { get; private set; }

        /// <summary>
        /// A plain multiply-and-add hash (for "a": 23 * 31 + 97 = 810), so its values do not match
        /// the ones Unity gives for the same name and must not be compared with hashes taken from
        /// Unity.
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = 23;
                foreach (char c in name) h = h * 31 + c;
                return h;
            }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(int stateNameHash) { playedState = stateNameHash; }

        /// <summary>Nothing animates here: every state has played to its end.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { normalizedTime = 1f }; }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public AnimationClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = clip != null; return isPlaying; }
        public void Stop() { isPlaying = false; }
        public AnimationClip GetClip(string name)
        {
            if (!clips.TryGetValue(name, out AnimationClip c)) clips[name] = c = new AnimationClip { name = name };
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>What was last played once (PlayOneShot).</summary>
        public AudioClip lastOneShot { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class Renderer : Component
    {
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth { get; private set; } = 1f;
        public float endWidth { get; private set; } = 1f;
        public void SetVertexCount(int count) { System.Array.Resize(ref points, count); }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
