using System.Globalization;

namespace Unity.JalvoDor.Utils
{
    /// <summary>
    /// Static helpers for limiting and mapping values and for culture-neutral number text.
    /// </summary>
    public sealed class Misc
    {
        public static float LimitValue(float value, float min, float max)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }

        /// <summary>
        /// Maps value linearly from fromMin..fromMax onto toMin..toMax and clamps it there, e.g.
        /// 0.5 from 0..1 onto 0..2 gives 1.
        /// </summary>
        public static float MapValue(float value, float fromMin, float fromMax, float toMin, float toMax)
        {
            float res = toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);

            return LimitValue(res, toMin, toMax);
        }

        /// <summary>
        /// Both comma and dot become the current decimal separator.
        /// </summary>
        public static string GetCurCultureNumberString(string val)
        {
            char numDec = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            return val.Replace(',', numDec).Replace('.', numDec);
        }
    }
}
