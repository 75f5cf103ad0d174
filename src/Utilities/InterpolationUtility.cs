using UnityEngine;

namespace TalreLin.Geometry.Utilities
{
    public class InterpolationUtility
    {
        public enum Equations { Linear, ExpoEaseIn, BackEaseOut }

        /// <summary>
        /// Eased progress for _t in [0,1]: 0 at the start, 1 at the end. BackEaseOut overshoots
        /// 1 before settling.
        /// </summary>
        public static float Evaluate(Equations _eq, float _t)
        {
            switch (_eq)
            {
            case Equations.ExpoEaseIn:
                return _t == 0 ? 0 : Mathf.Pow(2, 10 * (_t - 1));
            case Equations.BackEaseOut:
                float s = 1.70158f;
                float t = _t - 1;
                return t * t * ((s + 1) * t + s) + 1;
            default:
                return _t;
            }
        }
    }
}
