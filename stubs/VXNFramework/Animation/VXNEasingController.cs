// Stand-in for VXNFramework.Animation (the maker's own framework, which can't be had).
using System;

namespace VXNFramework.Animation
{
    public static class VXNEasingController
    {
        /// <summary>
        /// One ease-out step from current toward target: a 1/amount share of the distance left, at
        /// least one unit, so repeated steps always reach the target.
        /// </summary>
        public static int EasingOutController(int current, int target, int amount)
        {
            int distance = target - current;
            if (distance == 0)
                return target;
            int step = distance / Math.Max(amount, 1);
            if (step == 0)
                step = Math.Sign(distance);
            return current + step;
        }
    }
}
