// Stand-in for DOTween (DG.Tweening), which cannot be had here and is not rebuilt: two tweens, linear,
// with no easing, sequences or callbacks, run by the stand-in engine's frame loop.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Moves localScale to the target over the time.
        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localScale;
            float elapsed = 0;
            Engine.tweens.Add((target, deltaTime =>
            {
                elapsed += deltaTime;
                target.localScale = Vector3.Lerp(start, endValue, elapsed / duration);
                return elapsed < duration;
            }));
        }

        // Shakes the position within the strength for the time, then settles back; vibrato and
        // randomness are not modelled.
        public static void DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            Vector3 offset = default;
            float elapsed = 0;
            Engine.tweens.Add((target, deltaTime =>
            {
                elapsed += deltaTime;
                target.position -= offset;
                offset = elapsed < duration ? new Vector3(Random.Range(-strength.x, strength.x), Random.Range(-strength.y, strength.y), Random.Range(-strength.z, strength.z)) : default;
                target.position += offset;
                return elapsed < duration;
            }));
        }
    }
}
