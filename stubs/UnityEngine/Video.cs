// Stand-in for Unity: UnityEngine.Video.VideoPlayer (no decoder: plays for its length in frame time).
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private bool preparing;
        private bool prepared;
        private int prepareFrame;
        private double time;

        public event EventHandler prepareCompleted;

        public event EventHandler loopPointReached;

        public event ErrorEventHandler errorReceived;

        public RenderTexture targetTexture { get; set; }

        public bool isPlaying { get; private set; }

        // Set by the scene, as the length of its clip.
        public double length { get; set; }

        public void Prepare()
        {
            if (!this.prepared && !this.preparing)
            {
                this.preparing = true;
                this.prepareFrame = Engine.frameCount;
            }
        }

        public void Play()
        {
            this.Prepare();
            this.isPlaying = true;
        }

        private void Update()
        {
            if (this.preparing && Engine.frameCount > this.prepareFrame)
            {
                this.preparing = false;
                if (this.length <= 0)
                {
                    this.isPlaying = false;
                    this.errorReceived?.Invoke(this, "VideoPlayer has no clip to play");
                    return;
                }
                this.prepared = true;
                this.prepareCompleted?.Invoke(this);
            }
            if (!this.isPlaying || !this.prepared)
            {
                return;
            }
            this.time += Time.deltaTime;
            // Unity's VideoPlayer restarts from the beginning when isLooping is set; this stub has
            // no isLooping and always stops at length.
            if (this.time >= this.length)
            {
                this.time = 0;
                this.isPlaying = false;
                this.loopPointReached?.Invoke(this);
            }
        }
    }
}
