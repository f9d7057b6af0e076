/*
 * A replaceable clock: Now calls NowFunction, which starts as a function returning DateTime.UtcNow
 * and returns to it after Reset. Now is therefore UTC by default.
 */
using System;

namespace Obrotro.DeliveryServices.CoreUtilities
{
    public static class SystemTime
    {
        private static readonly Func<DateTime> defaultNowFunction;

        static SystemTime()
        {
            // Assigned before Reset runs, because Reset copies this function into NowFunction.
            defaultNowFunction = () => DateTime.UtcNow;
            Reset();
        }

        public static void Reset()
        {
            NowFunction = defaultNowFunction;
        }

        /// <summary>
        /// Setting this to null makes every later read of Now throw NullReferenceException until
        /// Reset.
        /// </summary>
        public static Func<DateTime> NowFunction { get; set; }
        public static DateTime Now
        {
            get
            {
                return NowFunction();
            }
        }
    }
}
