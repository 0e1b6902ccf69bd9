/*
 * Wraps a System.Threading.Timer created with no schedule, so nothing runs until Start sets the
 * delay and period; Stop parks it again.
 */
using System;
using System.Threading;

namespace WelraLia.Core.Helpers
{
    /// <summary>
    /// Calls back every interval after Start, or once when runOnce is set, until Stop.
    /// </summary>
    public class PCLTimer
    {
        private readonly TimeSpan _interval;
        private readonly Action _callback;
        private readonly bool _runOnce;
        private readonly Timer _timer;

        public PCLTimer(TimeSpan interval, Action callback, bool runOnce)
        {
            _interval = interval;
            _callback = callback;
            _runOnce = runOnce;
            _timer = new Timer(state => _callback());
        }

        public void Start()
        {
            // With runOnce the period is infinite, so the callback fires once after the interval;
            // calling Start again restarts the countdown.
            _timer.Change(_interval, _runOnce ? Timeout.InfiniteTimeSpan : _interval);
        }

        public void Stop()
        {
            _timer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
        }
    }
}
