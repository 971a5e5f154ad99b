/*
 * Builder types named by the AsyncMethodBuilder attributes on ETTask, so async methods returning
 * ETTask or ETTask<T> run through them. Create makes the task the caller receives. Start runs the
 * method synchronously up to its first await of an unfinished task. The Await methods register
 * MoveNext as that awaiter's continuation. SetResult or SetException completes the task. No
 * synchronization context or thread pool is involved, so code after an await resumes on whichever
 * thread completes the awaited task.
 */
using System;
using System.Runtime.CompilerServices;

namespace ETModel
{
    public struct ETAsyncTaskMethodBuilder
    {
        /// <summary>
        /// The builder is a struct and is copied, but Task is a class reference set once in Create,
        /// so every copy completes the same ETTask.
        /// </summary>
        public ETTask Task { get; private set; }

        public static ETAsyncTaskMethodBuilder Create()
        {
            return new ETAsyncTaskMethodBuilder { Task = new ETTask() };
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            // The method body starts on the caller's stack. If it never awaits an unfinished task,
            // the returned task is already complete.
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult()
        {
            this.Task.SetResult();
        }

        public void SetException(Exception exception)
        {
            // An exception from the method body goes into the task instead of reaching the caller.
            // It is rethrown when the task is awaited.
            this.Task.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine) where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(stateMachine.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine) where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            // Same as AwaitOnCompleted: no execution context is carried over.
            awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
        }
    }

    /// <summary>
    /// Same flow for ETTask&lt;T&gt;; the method's return value arrives through SetResult.
    /// </summary>
    public struct ETAsyncTaskMethodBuilder<T>
    {
        public ETTask<T> Task { get; private set; }

        public static ETAsyncTaskMethodBuilder<T> Create()
        {
            return new ETAsyncTaskMethodBuilder<T> { Task = new ETTask<T>() };
        }

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            stateMachine.MoveNext();
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine)
        {
        }

        public void SetResult(T result)
        {
            this.Task.SetResult(result);
        }

        public void SetException(Exception exception)
        {
            this.Task.SetException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine) where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.OnCompleted(stateMachine.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine) where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            awaiter.UnsafeOnCompleted(stateMachine.MoveNext);
        }
    }
}
