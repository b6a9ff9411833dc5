using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AMBackup3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AMBackup.Tests
{
    /// <summary>Drives the real form on the test's thread, as a user would.</summary>
    static class FormDriver
    {
        public static AMBackup3.AMBackup Open()
        {
            AMBackup3.AMBackup form = new AMBackup3.AMBackup();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static string Text(Form form, string name)
        {
            return Find<Control>(form, name).Text;
        }

        public static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Calls a private member of the form: the part of a handler after its dialog.</summary>
        public static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static void Pump(Func<bool> done, int seconds = 60)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("the form did not get there in " + seconds + " seconds");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Hands the next dialog that opens over the form to answer, from a timer on this thread.</summary>
        public static void Answer(Action<Form> answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form open in new ArrayList(Application.OpenForms))
                {
                    if (!(open is AMBackup3.AMBackup) && open.Visible)
                    {
                        timer.Stop();
                        answer(open);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ambackup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void Write(string file, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
        }

        /// <summary>Walks page 1 to 3 with the given method chosen.</summary>
        public static void ToCopyPage(AMBackup3.AMBackup form, string method)
        {
            Find<RadioButton>(form, method).Checked = true;
            Click(form, "next");
            Click(form, "next");
        }

        /// <summary>Makes folder the source drive, as a drive mounted there would be listed.</summary>
        public static void SetDrive(AMBackup3.AMBackup form, string folder)
        {
            ComboBox drives = Find<ComboBox>(form, "RootDrive");
            drives.Items.Add(folder);
            drives.SelectedItem = folder;
        }

        /// <summary>Presses backup! on the copy page and waits for the run to end.</summary>
        public static void RunCopy(AMBackup3.AMBackup form)
        {
            Click(form, "go");
            Pump(() => Text(form, "go") == "backup!");
            Assert.Equal(form.status_DONE, Text(form, "label8"));
        }
    }
}
