/*
 * Wraps Lazy<Task<T>> so the factory starts on the thread pool only on first access to Value and
 * runs once. GetAwaiter lets the instance itself be awaited.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace FENRADEX.MainWebsite.Web.Client.Services
{
    public class AsyncLazy<T> : Lazy<Task<T>>
    {
        public AsyncLazy(Func<T> valueFactory) :
            base(() => Task.Factory.StartNew(valueFactory))
        { }
        /// <summary>
        /// StartNew on a task factory yields Task&lt;Task&lt;T&gt;&gt;; Unwrap flattens it so the
        /// Lazy holds a Task&lt;T&gt; that completes when the inner task does.
        /// </summary>
        public AsyncLazy(Func<Task<T>> taskFactory) :
            base(() => Task.Factory.StartNew(taskFactory).Unwrap())
        { }
        public TaskAwaiter<T> GetAwaiter() { return Value.GetAwaiter(); }
    }
}
