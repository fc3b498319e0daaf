using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Agilent.B1500.Test.Creation.ApplicationTest.Design;

/// <summary>Works the dialog that DesignCoordinator.Run shows, from timers in its modal loop.</summary>
public static class Dialog
{
    /// <summary>
    /// Runs the action once, on the dialog, once it is shown. A dialog still open after ten seconds
    /// is closed, and disposing the result then throws, so a broken test fails instead of hanging.
    /// </summary>
    public static IDisposable WhenShown(Action<DesignUI> action)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (sender, args) =>
        {
            var ui = Application.OpenForms.OfType<DesignUI>().FirstOrDefault(form => form.Visible);
            if (ui == null) return;
            timer.Stop();
            action(ui);
        };
        timer.Start();
        return new Watchdog(timer);
    }

    private sealed class Watchdog : IDisposable
    {
        private readonly Timer action, watchdog = new Timer { Interval = 10000 };
        private bool timedOut;

        public Watchdog(Timer action)
        {
            this.action = action;
            watchdog.Tick += (sender, args) =>
            {
                watchdog.Stop();
                timedOut = true;
                foreach (var form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && form.Modal).ToArray())
                    form.DialogResult = DialogResult.OK;
            };
            watchdog.Start();
        }

        public void Dispose()
        {
            action.Dispose();
            watchdog.Dispose();
            if (timedOut) throw new TimeoutException("the dialog was still open after ten seconds");
        }
    }

    /// <summary>Answers the message boxes in turn and records their captions.</summary>
    public static Timer Answer(List<string> captions, params DialogResult[] answers)
    {
        var queue = new Queue<DialogResult>(answers);
        Form last = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (sender, args) =>
        {
            var box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm" && form.Visible);
            if (box == null || box == last || queue.Count == 0) return;
            last = box;
            captions.Add(box.Text);
            box.DialogResult = queue.Dequeue();
        };
        timer.Start();
        return timer;
    }

    public static ToolStripMenuItem Menu(Form ui, string text) => Items(ui.MainMenuStrip.Items).First(item => item.Text == text);

    public static Button Button(Control root, Func<Button, bool> match) => Descendants(root).OfType<Button>().First(match);

    public static IEnumerable<Control> Descendants(Control root) => root.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));

    private static IEnumerable<ToolStripMenuItem> Items(ToolStripItemCollection items) =>
        items.OfType<ToolStripMenuItem>().SelectMany(item => new[] { item }.Concat(Items(item.DropDownItems)));
}
