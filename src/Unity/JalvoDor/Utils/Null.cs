using System;

namespace Unity.JalvoDor.Utils
{
    /// <summary>
    /// Static helpers for values that may be null or DBNull.
    /// </summary>
    public sealed class Null
    {
        public static bool IsNull(object val)
        {
            return val == null || val == DBNull.Value;
        }

        /// <summary>
        /// Null and DBNull give 0.
        /// </summary>
        public static int ToInt(object val)
        {
            if (IsNull(val))
            {
                return 0;
            }

            return Convert.ToInt32(val);
        }
    }
}
