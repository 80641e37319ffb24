using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyMoney.Tests
{
    /// <summary>
    /// FormMain as the program starts it, in a folder of its own as the current directory, and
    /// shown, so that its Load runs. Fields and handlers are reached by their names.
    /// </summary>
    internal sealed class Ledger : IDisposable
    {
        private const BindingFlags Member = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string previous = Environment.CurrentDirectory;
        public readonly string Folder;
        public readonly FormMain Form;

        public Ledger(string folder = null)
        {
            Folder = folder ?? NewFolder();
            Environment.CurrentDirectory = Folder;
            Form = new FormMain();
            Form.Show();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "mymoney-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public T Get<T>(string field) { return (T)typeof(FormMain).GetField(field, Member).GetValue(Form); }

        public DataGridView Grid { get { return Get<DataGridView>("dataGridView_Day"); } }

        /// <summary> Types into the named fields in turn: pairs of a field's name and its text.</summary>
        public void Fill(params string[] fieldsAndTexts)
        {
            for (int i = 0; i < fieldsAndTexts.Length; i += 2)
                Get<Control>(fieldsAndTexts[i]).Text = fieldsAndTexts[i + 1];
        }

        public void Press(string button) { Get<Button>(button).PerformClick(); }

        public void Pick(DateTime date) { Get<MonthCalendar>("monthCalendar_Date").SetDate(date); }

        public void Append(string category, string amount)
        {
            Fill("comboBox_Category", category, "calInput_Amount", amount);
            Press("button_Append");
        }

        /// <summary> A left mouse press on the row's first cell, as the grid gets it from the user.</summary>
        public void ClickRow(int row)
        {
            var cell = Grid.GetCellDisplayRectangle(0, row, false);
            Raise(Grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, cell.X + 2, cell.Y + 2, 0));
        }

        /// <summary> Hands a control an event through its protected On… method, as the user's input would.</summary>
        public static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, Member, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        /// <summary> The windows that the action opens, besides those already open.</summary>
        public static List<Form> Opened(Action action)
        {
            var before = Application.OpenForms.Cast<Form>().ToList();
            action();
            return Application.OpenForms.Cast<Form>().Except(before).ToList();
        }

        public string[] Row(int row)
        {
            return Grid.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        public string[] Column(int column)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[column].Value)).ToArray();
        }

        public string[] Items(string comboBox)
        {
            return Get<ComboBox>(comboBox).Items.Cast<object>().Select(Convert.ToString).ToArray();
        }

        public void Dispose()
        {
            if (!Form.IsDisposed) Form.Close();
            Form.Dispose();
            Environment.CurrentDirectory = previous;
        }
    }

    /// <summary>
    /// Answers, in turn, the modal dialogs that an action opens, as a user would: "text|Button"
    /// types the text into the dialog's focused field (a file dialog's file name, an input box)
    /// and presses the button; "Button" only presses it. A dialog beyond the answers is closed.
    /// Returns each dialog's message (a message box's text, another dialog's title).
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Answer(Action action, params string[] answers)
        {
            var messages = new List<string>();
            Form answered = null;
            EventHandler idle = (sender, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog == null || dialog == answered) return;
                answered = dialog;
                var message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                messages.Add(message != null ? (string)message.GetValue(dialog) : dialog.Text);
                if (messages.Count > answers.Length)
                {
                    dialog.Close();
                    return;
                }
                var answer = answers[messages.Count - 1].Split('|');
                var controls = Controls(dialog).ToList();
                if (answer.Length == 2)
                    controls.First(c => c.Focused && (c is ComboBox || c is TextBoxBase)).Text = answer[0];
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == answer.Last()).PerformClick();
            };
            Application.Idle += idle;
            try { action(); }
            finally { Application.Idle -= idle; }
            return messages;
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (var child in Controls(c)) yield return child;
            }
        }
    }
}
