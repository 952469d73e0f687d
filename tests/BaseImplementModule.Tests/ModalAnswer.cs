/*
 * Every 20 ms a Windows Forms timer, whose ticks still arrive while a modal box runs its own
 * message loop, looks for a modal form that has no result yet. It records the form's text and
 * hands the form to the given action, which answers it. Disposing stops the polling.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace BaseImplementModule.Tests
{
    /// <summary>
    /// Answers the modal boxes shown while it lives, from a timer started before the call, and
    /// keeps the text of each.
    /// </summary>
    public sealed class ModalAnswer : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer();

        public ModalAnswer(DialogResult answer) : this(delegate(Form form) { form.DialogResult = answer; })
        {
        }

        public ModalAnswer(Action<Form> answer)
        {
            timer.Interval = 20;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Non-modal windows are skipped, and so are forms that already have a result,
                    // so a box that is still closing is not answered again.
                    if (!form.Modal || form.DialogResult != DialogResult.None) continue;
                    // If the form's type has a private msgbox_text field, that text is recorded;
                    // otherwise the caption is.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                    answer(form);
                    // Only one box is answered per tick, so a box opened by the answer waits for
                    // the next tick.
                    return;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
