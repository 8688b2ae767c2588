// The engine stand-in's AudioClip: a silent placeholder of 10 seconds at 44100 Hz (see Resources).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        public int frequency { get { return 44100; } }
        public float length { get { return 10f; } }
    }
}
