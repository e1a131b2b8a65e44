// Stand-in for FMOD's Unity integration (FMODUnity.StudioEventEmitter). There is no audio device
// here: the emitter only keeps whether its event is playing or stopped.
using UnityEngine;

namespace FMODUnity
{
    public class StudioEventEmitter : MonoBehaviour
    {
        bool playing;
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public bool IsPlaying() { return playing; }
    }
}
