// Stand-in for XNA's Microsoft.Xna.Framework.Video: MonoGame DesktopGL's VideoPlayer throws
// NotImplementedException when it is built, and there is no video decoder here. A Video is
// read from its .xnb (duration and size only); the player reports Playing for the video's
// duration, then Stopped, and its frame is blank.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Video
{
    /// <summary>
    /// A video: how long it plays and the size of its frames.
    /// </summary>
    public class Video
    {
        public TimeSpan Duration;
        public int Width;
        public int Height;
        public GraphicsDevice GraphicsDevice;
    }

    /// <summary>
    /// Reads a Video from its .xnb: duration in milliseconds, then width and height.
    /// </summary>
    public class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video();
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            video.Width = input.ReadInt32();
            video.Height = input.ReadInt32();
            IGraphicsDeviceService graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.GraphicsDevice = graphics.GraphicsDevice;
            return video;
        }
    }

    /// <summary>
    /// Plays a video for its duration.
    /// </summary>
    public class VideoPlayer
    {
        public bool IsLooped;

        Video video;
        Texture2D frame;
        readonly Stopwatch clock = new Stopwatch();
        bool playing;

        public MediaState State
        {
            get
            {
                if (playing && !IsLooped && clock.Elapsed >= video.Duration)
                    playing = false;
                return playing ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            if (frame == null || this.video == null || this.video.Width != video.Width || this.video.Height != video.Height)
                frame = new Texture2D(video.GraphicsDevice, video.Width, video.Height);
            this.video = video;
            playing = true;
            clock.Restart();
        }

        public void Stop()
        {
            playing = false;
            clock.Reset();
        }

        /// <summary>
        /// The current frame: blank, since nothing is decoded.
        /// </summary>
        public Texture2D GetTexture()
        {
            return frame;
        }
    }
}
