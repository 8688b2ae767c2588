using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; }
        public AudioClip clip { get; set; }
        public bool playOnAwake { get; set; }
        public void Play() { throw new System.NotImplementedException(); }
        public void Stop() { throw new System.NotImplementedException(); }
        public void PlayScheduled(double time) { throw new System.NotImplementedException(); }
    }
}
