// Stand-in for Unity's renderers, sprites, animator and audio (not Unity's code): they keep the state the
// game sets; nothing is drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }
    public class SpriteRenderer : Renderer { public Sprite sprite; }
    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var b) && b; }
    }

    public class AudioSource : Behaviour
    {
        public bool mute, playOnAwake = true, loop;
        long playedAt = -1;
        public void Play() { playedAt = Player.ms; }
        public bool isPlaying { get { return playedAt >= 0 && (loop || Player.ms - playedAt < 1000); } }
    }
}
