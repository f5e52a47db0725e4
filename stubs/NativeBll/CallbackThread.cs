// Stand-in for the native back-end DLL: the thread on which it calls the program back, and the
// copies it hands over, so that the program never shares an object the back end still changes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace NativeBll
{
    internal static class CallbackThread
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static CallbackThread()
        {
            Thread thread = new Thread(Run) { IsBackground = true, Name = "NativeBll callbacks" };
            thread.Start();
        }

        /// <summary>
        /// Queues a callback. Callbacks run one after another, in the order they were posted.
        /// </summary>
        public static void Post(Action callback)
        {
            queue.Add(callback);
        }

        private static void Run()
        {
            foreach (Action callback in queue.GetConsumingEnumerable())
            {
                try
                {
                    callback();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("NativeBll callback failed: " + ex);
                }
            }
        }
    }

    internal static class Copy
    {
        /// <summary>
        /// A shallow copy through the public read-write properties.
        /// </summary>
        public static T Of<T>(T source) where T : class, new()
        {
            if (source == null)
            {
                return null;
            }
            T copy = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                {
                    p.SetValue(copy, p.GetValue(source, null), null);
                }
            }
            return copy;
        }

        /// <summary>
        /// An order request kept for later (a condition or strategy order), apart from the caller's.
        /// </summary>
        public static CppBllWrapper.FutureBiz.PlaceOrder Request(CppBllWrapper.FutureBiz.PlaceOrder po)
        {
            return po == null ? null : new CppBllWrapper.FutureBiz.PlaceOrder() { tradeAcc = po.tradeAcc, detail = Of(po.detail), quantity = po.quantity, clientOrderFlag = po.clientOrderFlag };
        }
    }
}
