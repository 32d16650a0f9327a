// Stand-in for the Unity engine: animation, sound and rendering parts, with nothing drawn or heard.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public string clip;
        public bool isPlaying;

        public void Play(string animation)
        {
            clip = animation;
            isPlaying = true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public bool loop;
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        /// <summary>
        /// Nothing here plays on awake or ends a clip, so isPlaying stays true once set.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Sprite : Object
    {
    }
}
