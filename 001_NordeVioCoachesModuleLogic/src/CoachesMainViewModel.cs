using System;
using System.Threading;
using System.Windows.Forms;

namespace NordeVio.CoachesModule
{
    /// <summary>
    /// Wait state of the coaches window. The manager starts a wait with the text to show when it sends a request and
    /// ends it with the answer, which is handed to the caller's callback on the window's thread. While a wait is on,
    /// the window takes no input, so the requests to the service go one at a time.
    /// </summary>
    internal class CoachesMainViewModel
    {
        private readonly Control view;
        private int waits;

        /// <param name="view">The window whose thread gets the answers; null hands them on the answering thread.</param>
        public CoachesMainViewModel(Control view)
        {
            this.view = view;
        }

        /// <summary>Raised on the window's thread when a wait starts or ends.</summary>
        public event EventHandler WaitChanged;

        public bool IsWaiting
        {
            get { return this.waits > 0; }
        }

        public string WaitText { get; private set; }

        public void WaitForResponse(string text)
        {
            Interlocked.Increment(ref this.waits);
            this.WaitText = text;
            this.WaitChanged?.Invoke(this, EventArgs.Empty);
        }

        public void ResponseEndWait<T>(T value, Action<T> callback)
        {
            Action end = () =>
            {
                if (Interlocked.Decrement(ref this.waits) <= 0)
                    this.WaitText = "";
                this.WaitChanged?.Invoke(this, EventArgs.Empty);
                callback(value);
            };
            if (this.view == null)
                end();
            else if (!this.view.IsDisposed && this.view.IsHandleCreated)
                this.view.BeginInvoke(end);
        }
    }
}
