using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brivotix.VTSuite.AppConfig;

namespace Brivotix.Tests
{
    // Drives the configurator as a person would, under Xvfb: it clicks the ribbon's tabs and
    // buttons, types into the panels' controls, and answers the dialogs the configurator opens
    // (message boxes with the button named in Answer, file dialogs with FilePath), noting each
    // message box's caption in Captions.
    class Gui : IDisposable
    {
        public string Answer = "Yes";
        public string FilePath;
        public readonly List<string> Captions = new List<string>();
        private readonly Timer timer = new Timer { Interval = 100 };

        public Gui()
        {
            timer.Tick += delegate { AnswerDialogs(); };
            timer.Start();
        }

        private void AnswerDialogs()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                string kind = form.GetType().Name;
                if (kind == "MessageBoxForm")
                {
                    Captions.Add(form.Text);
                    Button button = All<Button>(form).FirstOrDefault(b => b.Text == Answer) ?? All<Button>(form).First();
                    button.PerformClick();
                }
                else if (kind == "DialogForm")
                {
                    All<ComboBox>(form).First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = FilePath;
                    All<Button>(form).First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                }
                else if (form is frmAbout)
                {
                    Captions.Add(form.Text);
                    form.Close();
                }
            }
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in All<T>(child))
                    yield return found;
            }
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return All<T>(parent).First(control => control.Name == name);
        }

        // The configurator signed in as Program.Main does it, shown.
        public static frmConfigurator Open(string userName, string password)
        {
            Brivotix.General.Core.PoolManager.PoolManager pool = Vts.Pool();
            Brivotix.VTSuite.Core.User user = new Brivotix.VTSuite.Core.User(userName, password, pool, Vts.Logger);
            user.Load();
            Brivotix.VTSuite.Core.UUser.SetUser(user);
            frmConfigurator form = new frmConfigurator(pool, Vts.Logger);
            form.Show();
            Application.DoEvents();
            return form;
        }

        // The texts of the ribbon's tabs, in order.
        public static List<string> Tabs(Form form)
        {
            Ribbon ribbon = All<Ribbon>(form).First();
            return All<Button>(ribbon).Where(b => b.Parent is FlowLayoutPanel && b.Parent.Parent == ribbon && b.Text != "\u2630").Select(b => b.Text).ToList();
        }

        // Activates the tab, then clicks the button of its panels with that text.
        public static void Click(Form form, string tab, string button)
        {
            Ribbon ribbon = All<Ribbon>(form).First();
            All<Button>(ribbon).First(b => b.Text == tab && b.Parent.Parent == ribbon).PerformClick();
            Application.DoEvents();
            if (button != null)
                All<Button>(ribbon).First(b => b.Text == button && b.Parent.Parent != ribbon && b.Visible).PerformClick();
            Application.DoEvents();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
