// Stand-in for DOTween (DG.Tweening), the tweening library: linear transform tweens in scaled
// time, advanced each frame by a kept object that the stand-in makes on demand.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onStart;
        internal TweenCallback onComplete;
        internal bool paused;
        readonly int createdFrame = Time.frameCount;
        bool started;
        float elapsed;

        // One frame of the tween; true when it has ended.
        internal bool Step(float dt)
        {
            if (paused || Time.frameCount == createdFrame) return false;
            if (!started)
            {
                started = true;
                if (duration > 0f) begin();
                if (onStart != null) onStart();
            }
            elapsed += dt;
            float k = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
            apply(k);
            if (k < 1f) return false;
            if (onComplete != null) onComplete();
            return true;
        }
    }

    public class Tweener : Tween
    {
    }

    public class DOTweenPath : MonoBehaviour
    {
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return Make(target, duration, () => from = target.localScale,
                k => target.localScale = k >= 1f ? endValue : Vector3.Lerp(from, endValue, k));
        }

        // Moves the local Euler angles, each axis by its shorter way round, as DOTween does.
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero, delta = Vector3.zero;
            Quaternion to = Quaternion.Euler(endValue);
            return Make(target, duration, () =>
            {
                from = target.localEulerAngles;
                delta = new Vector3(Turn(endValue.x - from.x), Turn(endValue.y - from.y), Turn(endValue.z - from.z));
            }, k => target.localRotation = k >= 1f ? to : Quaternion.Euler(from + delta * k));
        }

        static float Turn(float degrees)
        {
            return Mathf.Repeat(degrees + 180f, 360f) - 180f;
        }

        // Duration 0 sets the end value at once; the callbacks still wait for the next step.
        static Tweener Make(Transform target, float duration, Action begin, Action<float> apply)
        {
            var tween = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            if (duration <= 0f) apply(1f);
            DOTweenRunner.Add(tween);
            return tween;
        }

        public static T OnStart<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onStart = action;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        // Pauses the running tweens of transforms on this component's object; returns how many.
        public static int DOPause(this Component target)
        {
            return DOTweenRunner.Pause(target.gameObject);
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner s_Runner;
        static readonly List<Tween> s_Tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            // Made again when the engine has destroyed it (scene reset by the host).
            if (s_Runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Runner = go.AddComponent<DOTweenRunner>();
            }
            s_Tweens.Add(tween);
        }

        internal static int Pause(GameObject owner)
        {
            int count = 0;
            foreach (var tween in s_Tweens)
            {
                if (tween.paused || tween.target == null || tween.target.gameObject != owner) continue;
                tween.paused = true;
                count++;
            }
            return count;
        }

        void Update()
        {
            foreach (var tween in s_Tweens.ToArray())
            {
                try
                {
                    if (tween.target == null || tween.Step(Time.deltaTime)) s_Tweens.Remove(tween);
                }
                catch (Exception e)
                {
                    s_Tweens.Remove(tween);
                    Debug.LogException(e);
                }
            }
        }
    }
}
