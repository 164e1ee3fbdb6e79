// Stand-in for the Unity 4 engine: the built-in components and assets that src/ uses. Art and
// sound are blank placeholders that carry only a name.
using System;

namespace UnityEngine {
    public class Texture2D : Object { }
    public class AudioClip : Object { }
    public class GUIStyle { }
    public class AudioListener : Behaviour { }
    public class Collider : Component { }

    /// <summary>The stand-in's only collider shape, at its object's position.</summary>
    public class SphereCollider : Collider {
        public float radius = 0.5f;
    }

    /// <summary>Mass 1; gravity and movement are applied by the host's physics step.</summary>
    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool freezeRotation;

        public void AddForce(float x, float y, float z) { velocity += new Vector3(x, y, z) * Time.fixedDeltaTime; }

        // There is no level geometry, so a sweep hits nothing.
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    /// <summary>A straight view along +z, 10 world units over the viewport's height.</summary>
    public class Camera : Behaviour {
        public Rect rect = new Rect(0, 0, 1, 1);
        public Matrix4x4 projectionMatrix = Matrix4x4.identity;
        /// <summary>Whether the last render drew with GL's backfacing reverted.</summary>
        internal bool renderedReverted;

        public float pixelWidth { get { return Screen.width * rect.width; } }

        public Vector3 WorldToScreenPoint(Vector3 point) {
            float height = Screen.height * rect.height, scale = height / 10;
            Vector3 centre = transform.position;
            return new Vector3(Screen.width * rect.x + pixelWidth / 2 + (point.x - centre.x) * scale,
                Screen.height * rect.y + height / 2 + (point.y - centre.y) * scale, point.z - centre.z);
        }

        public void ResetProjectionMatrix() { projectionMatrix = Matrix4x4.identity; }
        // The view is fixed along +z, so there is no world-to-camera matrix to reset.
        public void ResetWorldToCameraMatrix() { }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float pan;
        public float panLevel = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; Say("play", clip); }
        public void Stop() { isPlaying = false; Say("stop", clip); }
        public void PlayOneShot(AudioClip clip) { Say("one-shot", clip); }
        void Say(string what, AudioClip sound) { Host.Print("sound: " + what + " " + sound?.name + " (pan " + pan + ")"); }
    }

    /// <summary>Each particle lives one second, so the count falls to 0 a second after emission stops.</summary>
    public class ParticleSystem : Component {
        public float emissionRate = 10;
        float alive, rate;

        public int particleCount { get { return (int)Math.Ceiling(alive); } }

        internal void Step() {
            if (emissionRate > 0)
                alive = rate = emissionRate;
            else
                alive = Math.Max(0, alive - rate * Time.deltaTime);
        }
    }
}
