// Stand-in for DOTween's shortcuts on Unity's components: each makes a tween of one of the component's values.
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static TweenerCore<Vector3> Vector(object target, System.Func<Vector3> get, System.Action<Vector3> set, Vector3 end, float duration)
            => new TweenerCore<Vector3>(target, get, set, end, duration, Interpolate.Vector, (a, b) => a + b);

        private static TweenerCore<float> Float(object target, System.Func<float> get, System.Action<float> set, float end, float duration)
            => new TweenerCore<float>(target, get, set, end, duration, Interpolate.Float, (a, b) => a + b);

        private static TweenerCore<Color> Colour(object target, System.Func<Color> get, System.Action<Color> set, Color end, float duration)
            => new TweenerCore<Color>(target, get, set, end, duration, Color.Lerp, null);

        /// <summary>
        /// The snapping argument is ignored by this stub and by the other move shortcuts below,
        /// whereas in DOTween true rounds every tweened value to a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Vector(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => Float(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => Float(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue, duration);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
            => Vector(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
            => Float(t, () => t.localPosition.x, v => t.localPosition = new Vector3(v, t.localPosition.y, t.localPosition.z), endValue, duration);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
            => Float(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), endValue, duration);

        /// <summary>
        /// The mode argument is ignored in this stub, and the end rotation is only
        /// Quaternion.Euler(endValue), so unlike DOTween's RotateMode.FastBeyond360 no mode turns
        /// the object past 360 degrees.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => new TweenerCore<Quaternion>(t, () => t.rotation, v => t.rotation = v, Quaternion.Euler(endValue), duration, Quaternion.Slerp, (a, b) => a * b);

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform t, float endValue, float duration)
            => Vector(t, () => t.localScale, v => t.localScale = v, Vector3.one * endValue, duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => Float(t, () => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), endValue, duration);

        public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration)
            => Colour(r, () => r.color, c => r.color = c, endValue, duration);

        public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
            => Float(r, () => r.color.a, a => r.color = new Color(r.color.r, r.color.g, r.color.b, a), endValue, duration);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
            => Colour(g, () => g.color, c => g.color = c, endValue, duration);

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
            => Float(g, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), endValue, duration);

        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
            => Float(image, () => image.fillAmount, v => image.fillAmount = v, endValue, duration);

        public static Tweener DOFade(this CanvasGroup group, float endValue, float duration)
            => Float(group, () => group.alpha, v => group.alpha = v, endValue, duration);

        public static int DOKill(this Component target)
            => TweenRunner.Kill(target);
    }
}

namespace DG.Tweening.Plugins
{
    /// <summary>How each kind of value moves between its start and end.</summary>
    public static class Interpolate
    {
        public static float Float(float a, float b, float t) => a + (b - a) * t;

        public static Vector3 Vector(Vector3 a, Vector3 b, float t) => Vector3.LerpUnclamped(a, b, t);
    }
}
