using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dp.Tests
{
    /// <summary>
    /// Answers the modal windows that open while a test's action runs, in order, as a user would:
    /// each new window gets the next step. Seen lists each window's caption and message.
    /// </summary>
    public class Dialogs : IDisposable
    {
        private readonly Queue<Action<Form>> _steps;
        private readonly HashSet<Form> _known;
        private readonly Timer _timer = new Timer { Interval = 200 };
        public readonly List<string> Seen = new List<string>();

        public Dialogs(params Action<Form>[] steps)
        {
            // BackgroundWorker reports to the thread whose context it finds, as in the program.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            _steps = new Queue<Action<Form>>(steps);
            _known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            _timer.Tick += delegate { Answer(); };
            _timer.Start();
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                // The progress window closes itself when the import ends.
                if (_known.Contains(form) || !form.Visible || form is FormImporting) continue;
                _known.Add(form);
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Seen.Add(form.Text + "|" + (text != null ? text.GetValue(form) : form.Name));
                if (_steps.Count > 0) _steps.Dequeue()(form);
                else form.Close();
            }
        }

        public static Action<Form> Press(string button)
        {
            return form => Find<Button>(form).First(b => b.Text.Replace("&", "") == button).PerformClick();
        }

        /// <summary>Runs an action that shows one message, answers it with OK and returns what it said.</summary>
        public static string Message(Action action)
        {
            Dialogs answer = new Dialogs(Press("OK"));
            using (answer) action();
            return answer.Seen.Single();
        }

        /// <summary>Types a path into a file dialog's name box and confirms it.</summary>
        public static Action<Form> File(string path, string button = "Open")
        {
            return form =>
            {
                Find<ComboBox>(form).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Press(button)(form);
            };
        }

        /// <summary>Runs a step from the window's own message loop, so a window that the step opens gets the next step.</summary>
        public static Action<Form> Later(Action<Form> step)
        {
            return form => form.BeginInvoke(new Action(() => step(form)));
        }

        public static void Click(Form form, string text)
        {
            foreach (ToolStrip strip in Find<ToolStrip>(form))
                foreach (ToolStripItem item in All(strip.Items))
                    if (item.Text == text) { item.PerformClick(); return; }
            throw new ArgumentException(text);
        }

        private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null) foreach (ToolStripItem inner in All(menu.DropDownItems)) yield return inner;
            }
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in Find<T>(c)) yield return inner;
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
        }
    }
}
