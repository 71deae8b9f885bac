using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameLin
{
    /// <summary>
    /// Centres the next message box on a form: called right before MessageBox.Show. A short timer
    /// waits for the message box window to open (it runs inside the box's modal loop) and moves it.
    /// </summary>
    public static class MessageBoxHelper
    {
        public static void PrepToCenterMessageBoxOnForm(Form owner)
        {
            var timer = new Timer { Interval = 20 };
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                Form box = null;
                foreach (Form f in Application.OpenForms)
                    if (f != owner && f.GetType().Name.Contains("MessageBox")) box = f;
                if (box != null && !owner.IsDisposed)
                {
                    Rectangle r = owner.Bounds;
                    box.Location = new Point(r.Left + (r.Width - box.Width) / 2, r.Top + (r.Height - box.Height) / 2);
                }
                if (box != null || ++ticks > 50)
                {
                    timer.Stop();
                    timer.Dispose();
                }
            };
            timer.Start();
        }
    }
}
