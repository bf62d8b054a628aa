// Stand-in for the Unity engine: assets, loaded from the prefabs that the host registers or from the Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // for the host: the prefab leaves the scene, so that no frame reaches it
        public static void Add(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            assets[path] = prefab;
        }

        public static Object Load(string path)
        {
            if (!assets.TryGetValue(path, out Object asset))
                assets[path] = asset = FromFile(Path.Combine(AppContext.BaseDirectory, "Resources", path));
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        // a PNG's size is read at 100 pixels a unit, a WAV's length from its header
        static Object FromFile(string file)
        {
            string name = Path.GetFileName(file);
            if (File.Exists(file + ".png"))
            {
                byte[] png = File.ReadAllBytes(file + ".png");
                var size = new Vector3(BigEndian(png, 16) / 100f, BigEndian(png, 20) / 100f, 0);
                return new Sprite { name = name, bounds = new Bounds(new Vector3(), size) };
            }
            if (File.Exists(file + ".wav"))
            {
                byte[] wav = File.ReadAllBytes(file + ".wav");
                return new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, 40) / BitConverter.ToInt32(wav, 28) };
            }
            return null;
        }

        static int BigEndian(byte[] bytes, int at) => bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3];
    }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;

        public Bounds bounds => sprite is null ? new Bounds() : new Bounds(transform.position, sprite.bounds.size);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    // time runs with the frames; a clip that does not loop stops at its end
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float time;
        bool playing;
        float delay;

        public bool isPlaying => playing && delay <= 0;

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            playing = true;
            this.delay = delay;
            time = 0;
        }

        public void Stop() => playing = false;

        internal void Advance(float seconds)
        {
            if (!playing) return;
            if (delay > 0)
            {
                delay -= seconds;
                return;
            }
            time += seconds;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Transform transform;
    }

    public class Rigidbody2D : Component
    {
    }
}
