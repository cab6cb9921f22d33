// Stand-in for the phone: the one UI thread. Posted work and timers run on the thread that reads
// the input, as they do on a phone's main thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Phone
{
    public class PhoneUiThread : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback, object)> m_queue = new Queue<(SendOrPostCallback, object)>();
        private readonly List<Timer> m_timers = new List<Timer>();
        private readonly Stopwatch m_clock = Stopwatch.StartNew();
        private Thread m_thread;

        private class Timer
        {
            public TimeSpan Interval;
            public TimeSpan Due;
            public Func<bool> Callback;
        }

        public bool IsOnThread => Thread.CurrentThread == m_thread;

        /// <summary>
        /// Makes the calling thread the UI thread; timers of an earlier page are dropped.
        /// </summary>
        public void Attach()
        {
            m_thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            lock (m_queue)
            {
                m_queue.Clear();
                m_timers.Clear();
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (m_queue)
            {
                m_queue.Enqueue((d, state));
                Monitor.PulseAll(m_queue);
            }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsOnThread)
            {
                d(state);
            }
            else
            {
                using (var done = new ManualResetEventSlim())
                {
                    Post(s => { d(s); done.Set(); }, state);
                    done.Wait();
                }
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (m_queue)
            {
                m_timers.Add(new Timer { Interval = interval, Due = m_clock.Elapsed + interval, Callback = callback });
            }
        }

        /// <summary>
        /// Runs posted work and due timers until nothing is left to run now.
        /// </summary>
        public void RunPending()
        {
            while (RunOne())
            {
            }
        }

        /// <summary>
        /// Lets the given time pass on the UI thread, running work and timers as they fall due.
        /// </summary>
        public void Wait(TimeSpan time)
        {
            TimeSpan end = m_clock.Elapsed + time;
            while (m_clock.Elapsed < end)
            {
                RunPending();
                lock (m_queue)
                {
                    if (m_queue.Count == 0)
                    {
                        Monitor.Wait(m_queue, 10);
                    }
                }
            }
            RunPending();
        }

        private bool RunOne()
        {
            (SendOrPostCallback, object) work = default;
            Timer timer = null;
            lock (m_queue)
            {
                if (m_queue.Count > 0)
                {
                    work = m_queue.Dequeue();
                }
                else
                {
                    foreach (var t in m_timers)
                    {
                        if (t.Due <= m_clock.Elapsed)
                        {
                            timer = t;
                            break;
                        }
                    }
                    if (timer == null)
                    {
                        return false;
                    }
                    timer.Due = m_clock.Elapsed + timer.Interval;
                }
            }

            if (timer != null)
            {
                if (!timer.Callback())
                {
                    lock (m_queue)
                    {
                        m_timers.Remove(timer);
                    }
                }
            }
            else
            {
                work.Item1(work.Item2);
            }
            return true;
        }
    }
}
