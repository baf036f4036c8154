// Stand-in for DOTween's shortcut methods (DG.Tweening): DOMove, DOScale, DOColor, DOAnchorPos, shakes.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random random = new System.Random();

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static Tween DOMove(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                var s = t.position;
                return k => t.position = new Vector3(L(s.x, end.x, k), L(s.y, end.y, k), L(s.z, end.z, k));
            });
        }

        public static Tween DOMoveX(this Transform t, float end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                float s = t.position.x;
                return k =>
                {
                    var p = t.position;
                    t.position = new Vector3(L(s, end, k), p.y, p.z);
                };
            });
        }

        public static Tween DOScale(this Transform t, Vector3 end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                var s = t.localScale;
                return k => t.localScale = new Vector3(L(s.x, end.x, k), L(s.y, end.y, k), L(s.z, end.z, k));
            });
        }

        public static Tween DOColor(this Image image, Color end, float duration)
        {
            return new Tweener(image, duration, () =>
            {
                var s = image.color;
                return k => image.color = new Color(L(s.r, end.r, k), L(s.g, end.g, k), L(s.b, end.b, k), L(s.a, end.a, k));
            });
        }

        public static Tween DOAnchorPos(this RectTransform t, Vector2 end, float duration)
        {
            return new Tweener(t, duration, () =>
            {
                var s = t.anchoredPosition;
                return k => t.anchoredPosition = new Vector2(L(s.x, end.x, k), L(s.y, end.y, k));
            });
        }

        // Moves through random offsets (vibrato per second, each turning about 180 degrees plus or
        // minus randomness), shrinking when fadeOut, and ends exactly at the start position.
        public static Tween DOShakeAnchorPos(this RectTransform t, float duration, float strength = 100f,
            int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return new Tweener(t, duration, () =>
            {
                var s = t.anchoredPosition;
                int n = System.Math.Max(2, (int)(vibrato * duration));
                var xs = new float[n + 1];
                var ys = new float[n + 1];
                double angle = random.NextDouble() * 360.0;
                for (int i = 1; i < n; i++)
                {
                    angle += 180.0 + (random.NextDouble() * 2.0 - 1.0) * randomness;
                    float m = strength * (fadeOut ? 1f - (float)i / n : 1f);
                    xs[i] = m * (float)System.Math.Cos(angle * System.Math.PI / 180.0);
                    ys[i] = m * (float)System.Math.Sin(angle * System.Math.PI / 180.0);
                }
                return k =>
                {
                    if (k >= 1f)
                    {
                        t.anchoredPosition = s;
                        return;
                    }
                    float f = k * n;
                    int i = System.Math.Min((int)f, n - 1);
                    float x = s.x + L(xs[i], xs[i + 1], f - i);
                    float y = s.y + L(ys[i], ys[i + 1], f - i);
                    t.anchoredPosition = snapping ? new Vector2((float)System.Math.Round(x), (float)System.Math.Round(y)) : new Vector2(x, y);
                };
            });
        }

        /// <summary>
        /// Every tween here is linear, unlike DOTween, whose default ease is OutQuad; k of 1 or
        /// more gives b exactly.
        /// </summary>
        private static float L(float a, float b, float k)
        {
            return k >= 1f ? b : a + (b - a) * k;
        }
    }
}
