// Stand-in for DG.Tweening (DOTween): the tweens the game starts, moving their values frame by frame
// (linear whatever the ease), with loops, unscaled time and onComplete. A tween ends with its target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal bool unscaled;
    }

    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        readonly float duration;
        Vector3 from, to;
        float elapsed;
        bool begun;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target; this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            Engine.frameHooks.Add(Update);
        }

        bool Update()
        {
            if (!target) return false;
            if (!begun) { begun = true; from = getter(); to = endValue; }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            while (duration <= 0 || elapsed >= duration)
            {
                setter(to);
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) { if (onComplete != null) onComplete(); return false; }
                elapsed -= Math.Max(duration, 1e-3f);
                if (loopType == LoopType.Yoyo) { var f = from; from = to; to = f; }
                else if (loopType == LoopType.Incremental) { var step = to - from; from = to; to = to + step; }
            }
            setter(Vector3.Lerp(from, to, elapsed / duration));
            return true;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return new Tweener(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }
        /// <summary>
        /// The snapping argument is ignored here and in DOMove; DOTween rounds the tweened values
        /// to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, () => new Vector3(t.localPosition.y, 0, 0), v => t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z), new Vector3(endValue, 0, 0), duration);
        }
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(t, () => t.position, v => t.position = v, endValue, duration);
        }
        /// <summary>The angles are tweened as given, so FastBeyond360 turns past a full circle.</summary>
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is never read, so Fast also goes the long way when the angles
            // differ by more than 180 degrees; DOTween's Fast takes the shortest rotation.
            Vector3 angles = t.localEulerAngles;
            return new Tweener(t, () => angles, v => { angles = v; t.localEulerAngles = v; }, endValue, duration);
        }
        public static Tweener DOFade(this Material m, float endValue, float duration)
        {
            return new Tweener(m, () => new Vector3(m.color.a, 0, 0), v => m.color = new Color(m.color.r, m.color.g, m.color.b, v.x), new Vector3(endValue, 0, 0), duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }
}
