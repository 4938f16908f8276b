// Stand-in for Silverlight's System.Windows.Threading.DispatcherTimer: it ticks on the host's clock,
// which moves only when the host is told to wait.
using PhoneStub;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal TimeSpan Due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            Due = PhoneRuntime.Now + Interval;
            PhoneRuntime.Timers.Add(this);
        }

        public void Stop()
        {
            PhoneRuntime.Timers.Remove(this);
        }

        internal void RaiseTick()
        {
            Due += Interval;
            if (Tick != null) Tick(this, EventArgs.Empty);
        }
    }
}
