/*
 * Completion is a one-way flag. SetResult or SetException marks the task done and fires the
 * continuations queued by OnCompleted. Awaiting a task that is already done runs its continuation
 * at once. A failure is captured as ExceptionDispatchInfo and rethrown with its original stack by
 * GetResult. ETTask<T> also stores a result, which is default(T) on failure.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ETModel
{
    /// <summary>
    /// An awaitable that is its own awaiter. Continuations run on the thread that completes it.
    /// </summary>
    [AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder))]
    public class ETTask : INotifyCompletion
    {
        private Action continuation;
        private ExceptionDispatchInfo exception;

        public bool IsCompleted { get; private set; }

        public ETTask GetAwaiter()
        {
            return this;
        }

        public void GetResult()
        {
            // Does not wait: it is meaningful only after completion, which the await pattern
            // guarantees. Every call rethrows a stored exception.
            this.exception?.Throw();
        }

        public void OnCompleted(Action action)
        {
            if (this.IsCompleted)
            {
                action();
                return;
            }
            // Several awaiters chain on one multicast delegate and run in the order they were
            // added.
            this.continuation += action;
        }

        public void SetResult()
        {
            this.IsCompleted = true;
            // IsCompleted is set first and the delegate is cleared before it runs. A continuation
            // that awaits this task again therefore runs at once, and a second SetResult invokes
            // nothing.
            Action action = this.continuation;
            this.continuation = null;
            action?.Invoke();
        }

        public void SetException(Exception e)
        {
            // Stored before completion so continuations that call GetResult see the failure.
            this.exception = ExceptionDispatchInfo.Capture(e);
            this.SetResult();
        }
    }

    [AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder<>))]
    public class ETTask<T> : INotifyCompletion
    {
        private Action continuation;
        private ExceptionDispatchInfo exception;
        private T result;

        public bool IsCompleted { get; private set; }

        public ETTask<T> GetAwaiter()
        {
            return this;
        }

        public T GetResult()
        {
            this.exception?.Throw();
            return this.result;
        }

        public void OnCompleted(Action action)
        {
            if (this.IsCompleted)
            {
                action();
                return;
            }
            this.continuation += action;
        }

        public void SetResult(T value)
        {
            // The value is written before IsCompleted, so a continuation always reads it.
            this.result = value;
            this.IsCompleted = true;
            Action action = this.continuation;
            this.continuation = null;
            action?.Invoke();
        }

        public void SetException(Exception e)
        {
            this.exception = ExceptionDispatchInfo.Capture(e);
            this.SetResult(default(T));
        }
    }
}
