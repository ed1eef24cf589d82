// Stands in for the maker's framework PrineNex.Common (not available): the application's main-thread and background dispatch.
using System;
using System.Threading;
using PrineNex.Common.Telemetry;

namespace PrineNex.Common.Threading
{
    /// <summary>
    /// Knows the application's main thread (registered with <see cref="Register"/>) and runs work
    /// in the background (<see cref="BeginInvoke(Action)"/>) or on the main thread (<see cref="Invoke"/>).
    /// Errors of background work are logged, never thrown to the caller.
    /// </summary>
    public static class IQAppDomain
    {
        private static Thread _mainThread;
        private static SynchronizationContext _mainContext;

        /// <summary>
        /// Registers the calling thread (and its synchronization context) as the main thread.
        /// </summary>
        public static void Register()
        {
            _mainThread = Thread.CurrentThread;
            _mainContext = SynchronizationContext.Current;
        }

        /// <summary>
        /// True when a main thread is registered and the caller runs on another thread.
        /// </summary>
        public static bool InvokeRequired
        {
            get { return _mainThread != null && _mainThread != Thread.CurrentThread; }
        }

        /// <summary>
        /// Queues the action on a background thread and returns at once.
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            ThreadPool.QueueUserWorkItem(state => Run(action));
        }

        /// <summary>
        /// Runs the function on a background thread, then hands its result to the callback, on
        /// the main thread when that has a synchronization context.
        /// </summary>
        public static void BeginInvoke<T>(Func<T> function, Action<T> callback)
        {
            if (function == null)
                throw new ArgumentNullException("function");

            var context = _mainContext;
            ThreadPool.QueueUserWorkItem(state => Run(() =>
            {
                T result = function();
                if (callback == null)
                    return;
                if (context != null)
                    context.Post(r => Run(() => callback((T)r)), result);
                else
                    callback(result);
            }));
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it; directly when the caller is the
        /// main thread or the main thread has no synchronization context.
        /// </summary>
        public static void Invoke(Action action)
        {
            if (action == null)
                throw new ArgumentNullException("action");

            if (InvokeRequired && _mainContext != null)
            {
                Exception error = null;
                _mainContext.Send(state =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                }, null);
                if (error != null)
                    throw new System.Reflection.TargetInvocationException(error);
                return;
            }

            action();
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                EventLogger.WriteEntry(ex);
            }
        }
    }
}
