using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Big_and_useful_program_Windows_6.Tests
{
    /// <summary>
    /// A new temporary working folder, made current as the program's start folder: Setting_load reads
    /// "settings" from the current directory, and the other input files come from
    /// Settings.way_to_exe_file_directory.
    /// </summary>
    internal static class Working_folder
    {
        internal static string Create(string settings_text)
        {
            string folder = Path.Combine(Path.GetTempPath(), "bsa_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings"), settings_text);
            Directory.SetCurrentDirectory(folder);
            Settings.way_to_exe_file_directory = folder;
            Settings.settings_file_name = folder + "\\settings";
            return folder;
        }
    }

    /// <summary>
    /// The window's controls and handlers are private, as the designer makes them: the tests reach
    /// them by name, the way a user reaches them by sight.
    /// </summary>
    internal static class Form_access
    {
        internal static T Control<T>(Form1 form, string name)
        {
            return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(form);
        }

        internal static void Click(Form1 form, string button_name)
        {
            Control<Button>(form, button_name).PerformClick();
        }
    }

    /// <summary>
    /// Answers every message box that opens while it lives, as a user pressing OK, and keeps their
    /// texts.
    /// </summary>
    internal sealed class Message_boxes : IDisposable
    {
        internal readonly List<string> Texts = new List<string>();
        private readonly Timer timer = new Timer { Interval = 50 };

        internal Message_boxes()
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.GetType().Name != "MessageBoxForm") continue;
                    Texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
