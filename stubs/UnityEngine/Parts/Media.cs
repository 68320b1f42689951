// Stand-in for UnityEngine's AudioSource/AudioClip, Animator, Animation and ParticleSystem: state only, nothing is heard or drawn.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }
        // Stand-in factory: a named silent clip.
        public static AudioClip Create(string name) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        AudioClip m_Clip;
        bool m_Playing, m_Paused;
        public AudioClip clip { get => m_Clip; set { if (m_Clip != value) m_Playing = m_Paused = false; m_Clip = value; } }
        /// <summary>
        /// No clip time passes here, so this stays true until Stop, Pause, a clip change, disabling
        /// or deactivation. In Unity a clip that does not loop stops playing at its end.
        /// </summary>
        public bool isPlaying => m_Playing && !m_Paused && m_Clip != null && enabled && gameObject.activeInHierarchy;
        // Unity starts nothing on an inactive object or a disabled source; no clip plays nothing.
        public void Play() { if (m_Clip == null || !enabled || !gameObject.activeInHierarchy) return; m_Playing = true; m_Paused = false; }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { if (m_Playing) m_Paused = true; }
    }

    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController m_Controller;
        public RuntimeAnimatorController runtimeAnimatorController { get => m_Controller; set => m_Controller = value; }
    }

    public class Animation : Behaviour
    {
        string m_Played;
        public bool isPlaying => m_Played != null;
        /// <summary>
        /// Any name is accepted and true is returned here. Unity's Animation.Play returns false
        /// when it has no clip of that name to play.
        /// </summary>
        public bool Play(string animation) { m_Played = animation; return true; }
        public void Stop() => m_Played = null;
    }

    public class ParticleSystem : Component
    {
        bool m_Playing, m_Paused, m_ColorEnabled;
        MinMaxGradient m_Color = new MinMaxGradient(Color.white);

        public bool isPlaying => m_Playing && !m_Paused;
        public void Play(bool withChildren = true) { m_Playing = true; m_Paused = false; }
        public void Stop(bool withChildren = true) { m_Playing = false; m_Paused = false; }
        public void Pause(bool withChildren = true) { if (m_Playing) m_Paused = true; }
        public void Clear(bool withChildren = true) { }

        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);

        // Like Unity's module: a struct whose setters write through to its particle system.
        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem ps;
            internal ColorOverLifetimeModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.m_ColorEnabled; set => ps.m_ColorEnabled = value; }
            public MinMaxGradient color { get => ps.m_Color; set => ps.m_Color = value; }
        }

        [Serializable]
        public struct MinMaxGradient
        {
            public Color color; public Gradient gradient;
            public MinMaxGradient(Color color) { this.color = color; gradient = null; }
            public MinMaxGradient(Gradient gradient) { color = Color.white; this.gradient = gradient; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
        }
    }
}
