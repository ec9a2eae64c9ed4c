// Stands in for Unity's physics, sound, animation and camera parts: not Unity; sound is a printed line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public float rotation
        {
            get => transform.rotation.eulerAngles.z;
            set => transform.rotation = Quaternion.Euler(0, 0, value);
        }

        /// <summary>
        /// Moves the transform at once in this stub; Unity instead moves the body during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject gameObject) => this.gameObject = gameObject;

        public GameObject gameObject { get; }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.GetValueOrDefault(name);

        internal override Component Copy()
        {
            var copy = (Animator)base.Copy();
            copy.parameters = new Dictionary<string, bool>(parameters);
            return copy;
        }

        public override string ToString() => string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value));
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => Report(true, "plays", clip);

        public void Stop() => Report(false, "stops", clip);

        public void Pause() => Report(false, "pauses", clip);

        public void UnPause() => Report(true, "resumes", clip);

        public void PlayOneShot(AudioClip clip) => Report(isPlaying, "plays once", clip);

        void Report(bool playing, string what, AudioClip sound)
        {
            isPlaying = playing;
            Console.WriteLine($"[sound] {gameObject.name} {what} {sound?.name}");
        }
    }

    public class TrailRenderer : Component
    {
        public bool emitting;
    }

    // An orthographic camera on a screen of 800 by 600 pixels.
    public class Camera : Component
    {
        public float orthographicSize = 5f;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / 600;
            return transform.position + new Vector3((position.x - 400) * unitsPerPixel, (position.y - 300) * unitsPerPixel, position.z);
        }
    }
}
