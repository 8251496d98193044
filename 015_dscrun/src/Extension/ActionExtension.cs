/*
 * Null-safe invocation for events and delegates. An event with no subscribers is null, and these
 * overloads call the delegate only when it is not null. Because the delegate arrives as a
 * parameter, the check and the call use the same reference even if a handler is removed in
 * between.
 */
using System;

namespace dsc.run.Extension
{
    public static class ActionExtension
    {
        public static void Process(this Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static void Process<T>(this Action<T> action, T param)
        {
            if (action != null)
            {
                action(param);
            }
        }

        public static void Process<T1, T2>(this Action<T1, T2> action, T1 param1, T2 param2)
        {
            if (action != null)
            {
                action(param1, param2);
            }
        }

        public static void Process<T1, T2, T3>(this Action<T1, T2, T3> action, T1 param1, T2 param2, T3 param3)
        {
            if (action != null)
            {
                action(param1, param2, param3);
            }
        }

        public static void Process<T1, T2, T3, T4>(this Action<T1, T2, T3, T4> action, T1 param1, T2 param2, T3 param3, T4 param4)
        {
            if (action != null)
            {
                action(param1, param2, param3, param4);
            }
        }
    }
}
