/*
 * Two [ObjectSystem] classes connect TimerComponent to EventSystem: the awake system publishes it
 * as Instance, and the update system polls it every frame. WaitAsync stores a due time in
 * wall-clock milliseconds together with a fresh ETTask. Update completes every task whose time has
 * passed, so awaiting code resumes inside the frame's update.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ETModel
{
    [ObjectSystem]
    public class TimerComponentAwakeSystem : AwakeSystem<TimerComponent>
    {
        public override void Awake(TimerComponent self)
        {
            self.Awake();
        }
    }

    [ObjectSystem]
    public class TimerComponentUpdateSystem : UpdateSystem<TimerComponent>
    {
        public override void Update(TimerComponent self)
        {
            self.Update();
        }
    }

    public class TimerComponent : Component
    {
        public static TimerComponent Instance { get; private set; }

        private readonly List<KeyValuePair<long, ETTask>> timers = new List<KeyValuePair<long, ETTask>>();

        public void Awake()
        {
            // Each newly awakened TimerComponent replaces the previous Instance.
            Instance = this;
        }

        public void Update()
        {
            long now = Now();
            // Works from a snapshot because completing a task runs continuations, and those may
            // call WaitAsync. For example, WaitAsync(500) at 10,000 ms is due at 10,500 and fires
            // on the first Update at or after that, so accuracy depends on the frame rate.
            foreach (KeyValuePair<long, ETTask> timer in this.timers.Where(timer => timer.Key <= now).ToArray())
            {
                this.timers.Remove(timer);
                timer.Value.SetResult();
            }
        }

        public ETTask WaitAsync(long time)
        {
            ETTask task = new ETTask();
            // A zero or negative time still waits for the next Update instead of completing at
            // once.
            this.timers.Add(new KeyValuePair<long, ETTask>(Now() + time, task));
            return task;
        }

        private static long Now()
        {
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        }
    }
}
