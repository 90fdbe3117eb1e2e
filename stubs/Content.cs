// Stand-in for XNA Framework 3.1 (see README): content, sound and music. Every asset is a blank
// placeholder; nothing is read from disk and nothing is heard.
using System;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        internal ContentManager()
        {
        }

        public string RootDirectory { get; set; }

        /// <summary>
        /// Unlike XNA, which reads the asset under RootDirectory and returns the same instance for
        /// a repeated name, every call here returns a new blank object without reading anything,
        /// and any other asset type throws.
        /// </summary>
        public T Load<T>(string assetName)
        {
            object asset = null;
            if (typeof(T) == typeof(Song)) asset = new Song(assetName);
            if (typeof(T) == typeof(SoundEffect)) asset = new SoundEffect();
            if (typeof(T) == typeof(SpriteFont)) asset = new SpriteFont();
            if (typeof(T) == typeof(Effect)) asset = new Effect();
            if (typeof(T) == typeof(Texture2D)) asset = new Texture2D();
            if (asset == null) throw new NotSupportedException("no blank asset of type " + typeof(T).Name);
            return (T)asset;
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        internal SoundEffect()
        {
        }

        public bool Play(float volume, float pitch, float pan)
        {
            return true;
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Song
    {
        internal string name;

        internal Song(string name)
        {
            this.name = name;
        }
    }

    public static class MediaPlayer
    {
        static Song song;

        public static float Volume { get; set; }
        public static bool IsRepeating { get; set; }

        public static void Play(Song song)
        {
            MediaPlayer.song = song;
            Console.WriteLine("music " + song.name);
        }

        public static void Stop()
        {
            song = null;
        }
    }
}
