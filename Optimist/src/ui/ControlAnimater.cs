namespace Optimist.ui
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Slides a control to a new location in a number of timer steps. Starting a new tween stops
    /// the one that runs.
    /// </summary>
    internal class ControlAnimater
    {
        private const int StepInterval = 10;

        private readonly Timer timer = new Timer();
        private Control target;
        private Point start;
        private Point end;
        private string easing;
        private int steps;
        private int step;

        internal event EventHandler AnimationEnded;

        internal ControlAnimater()
        {
            timer.Interval = StepInterval;
            timer.Tick += new EventHandler(Timer_Tick);
        }

        /// <summary>
        /// Moves target to (x, y) in duration steps of 10 ms; easing "easeincubic" starts slowly
        /// and speeds up, any other name moves linearly.
        /// </summary>
        internal void startTweenEvent(Control target, int x, int y, string easing, int duration)
        {
            timer.Stop();
            this.target = target;
            this.start = target.Location;
            this.end = new Point(x, y);
            this.easing = easing;
            this.steps = duration;
            this.step = 0;
            timer.Start();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            step++;
            double t = (double)step / steps;
            if (easing == "easeincubic")
            {
                t = t * t * t;
            }

            target.Location = new Point(
                start.X + (int)Math.Round((end.X - start.X) * t),
                start.Y + (int)Math.Round((end.Y - start.Y) * t));
            if (step >= steps)
            {
                timer.Stop();
                AnimationEnded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
