/*
 * Maps any integer cyclically onto 1..12: 13 gives 1, both 12 and 0 give 12, and -1 gives 11.
 */
using System;

namespace TheChronicle.Helpers
{
    public static class MathHelper
    {
        public static int Map1To12Range(int x)
        {
            int residual = (int)(x - 12 * Math.Floor((double)x / 12));

            if (residual <= 0)
            {
                residual = 12;
            }

            return residual;
        }
    }
}
