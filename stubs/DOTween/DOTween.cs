// Stand-in for DOTween (DG.Tweening): a small working replacement with the members the game calls.
// Each frame a tween moves from its value at start (taken when its delay ends) toward its end
// value and calls OnComplete at the end. A hidden updater behaviour, kept across scene loads,
// advances the tweens once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InCubic, OutCubic, InQuart }
    public enum LoopType { Yoyo }
    public enum RotateMode { Fast }
    public delegate void TweenCallback();

    public class Tween
    {
        internal object target;
        internal Func<Vector3> getter;
        internal Action<Vector3> setter;
        internal Vector3 endValue, from, to;
        internal float duration, delay, elapsed;
        internal int loops = 1, vibrato;
        internal bool relative, unscaled, angle, punch, started, killed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween SetDelay(float delay) { this.delay = delay; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        /// <summary>
        /// A loops of -1 gives a negative total length here, so the tween ends at its first update,
        /// whereas DOTween loops forever.
        /// </summary>
        public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; return this; }
        public Tween SetRelative(bool isRelative = true) { relative = isRelative; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }

        // Returns true once the tween is over.
        internal bool advance(float scaledTime, float unscaledTime)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            float time = unscaled ? unscaledTime : scaledTime;
            if (delay > 0)
            {
                if ((delay -= time) > 0) return false;
                time = -delay;
                delay = 0;
            }
            if (!started)
            {
                started = true;
                from = getter?.Invoke() ?? Vector3.zero;
                to = relative ? from + endValue : endValue;
                if (angle) to.x = from.x + ((endValue.x - from.x) % 360 + 540) % 360 - 180;
            }
            elapsed += time;
            bool done = elapsed >= duration * loops;
            if (setter != null)
            {
                float t = Math.Min(elapsed, duration * loops);
                int loop = duration > 0 ? Math.Min((int)(t / duration), loops - 1) : 0;
                float part = duration > 0 ? t / duration - loop : 1;
                if (loop % 2 == 1) part = 1 - part;
                setter(punch ? from + endValue * (float)(Math.Sin(part * vibrato * Math.PI) * (1 - part)) : from + (to - from) * eased(part));
            }
            if (done) onComplete?.Invoke();
            return done;
        }

        float eased(float t) => ease switch
        {
            Ease.InCubic => t * t * t,
            Ease.OutCubic => 1 - (1 - t) * (1 - t) * (1 - t),
            Ease.InQuart => t * t * t * t,
            _ => 1 - (1 - t) * (1 - t),
        };
    }

    class DOTweenUpdater : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var tween in tweens.ToArray())
                if (!tween.killed && tween.advance(Time.deltaTime, Time.unscaledDeltaTime)) tween.killed = true;
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class DOTween
    {
        static DOTweenUpdater updater;

        internal static Tween add(Tween tween)
        {
            if (updater == null)
            {
                var holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                updater = holder.AddComponent<DOTweenUpdater>();
            }
            updater.tweens.Add(tween);
            return tween;
        }

        internal static int kill(object target)
        {
            var found = updater == null ? new List<Tween>() : updater.tweens.Where(t => t.target == target && !t.killed).ToList();
            found.ForEach(t => t.killed = true);
            return found.Count;
        }

        internal static Tween make(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
            => add(new Tween { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration });

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
            => make(null, () => new Vector3(getter(), 0), v => setter(v.x), new Vector3(endValue, 0), duration);
    }

    public static class DOVirtual
    {
        /// <summary>
        /// This waits in scaled time, since unscaled stays false, unlike DOTween, whose DelayedCall
        /// ignores timeScale by default.
        /// </summary>
        public static Tween DelayedCall(float delay, TweenCallback callback) => DOTween.add(new Tween { delay = delay, onComplete = callback });
    }

    public static class ShortcutExtensions
    {
        static Tween one(object target, Func<float> getter, Action<float> setter, float endValue, float duration)
            => DOTween.make(target, () => new Vector3(getter(), 0), v => setter(v.x), new Vector3(endValue, 0), duration);

        public static Tween DOMove(this Transform t, Vector3 endValue, float duration) => DOTween.make(t, () => t.position, v => t.position = v, endValue, duration);
        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration) => DOTween.make(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
            => one(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration);
        public static Tween DOScale(this Transform t, Vector3 endValue, float duration) => DOTween.make(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tween DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            var tween = t.DOScale(punch, duration);
            tween.punch = true;
            tween.vibrato = vibrato;
            return tween;
        }

        public static Tween DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => angle(one(t, () => t.rotation.eulerAngles.z, z => t.rotation = Quaternion.Euler(0, 0, z), endValue.z, duration));
        public static Tween DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => angle(one(t, () => t.localRotation.eulerAngles.z, z => t.localRotation = Quaternion.Euler(0, 0, z), endValue.z, duration));

        // A z angle, turned the shorter way round.
        static Tween angle(Tween tween)
        {
            tween.angle = true;
            return tween;
        }

        public static Tween DOFade(this Image image, float endValue, float duration)
            => one(image, () => image.color.a, a => image.color.a = a, endValue, duration);
        public static Tween DOFillAmount(this Image image, float endValue, float duration)
            => one(image, () => image.fillAmount, f => image.fillAmount = f, endValue, duration);
        public static Tween DOOrthoSize(this Camera camera, float endValue, float duration)
            => one(camera, () => camera.orthographicSize, s => camera.orthographicSize = s, endValue, duration);

        /// <summary>Stops the target's tweens without completing them.</summary>
        public static int DOKill(this Component target, bool complete = false) => DOTween.kill(target);
    }
}
