using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using ScheduledLaunch;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScheduledLaunch.Tests
{
    /// <summary>
    /// Runs hppschlnch's own Main in a process of its own, as its users start it, while a WinForms
    /// timer answers the dialogs that it opens. Arguments: the answers (control names, comma
    /// separated), then the program's arguments. Each form that opens is written out as
    /// "FORM name: texts"; a message box is closed, a radio button checked, a button clicked.
    /// </summary>
    public static class Driver
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Queue<string> answers = new Queue<string>(args[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            List<Form> seen = new List<Form>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }
                FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (!seen.Contains(form))
                {
                    seen.Add(form);
                    string texts = message != null ? (string)message.GetValue(form) : string.Join("|", Texts(form));
                    Console.WriteLine("FORM " + form.Name + ": " + form.Text + "|" + texts.Replace("\r\n", " "));
                }
                if (message != null)
                {
                    form.Close();
                }
                else if (answers.Count > 0)
                {
                    Control control = form.Controls.Find(answers.Peek(), true).FirstOrDefault();
                    if (control is RadioButton)
                    {
                        ((RadioButton)control).Checked = true;
                    }
                    else if (control is Button)
                    {
                        ((Button)control).PerformClick();
                    }
                    if (control != null)
                    {
                        answers.Dequeue();
                    }
                }
            };
            timer.Start();
            typeof(MainProgram).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args.Skip(1).ToArray() });
        }

        private static IEnumerable<string> Texts(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control.Text.Length > 0)
                {
                    yield return control.Text;
                }
                foreach (string text in Texts(control))
                {
                    yield return text;
                }
            }
        }

        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        public const string Key = "SOFTWARE\\ScheduledLaunchTests";

        /// <summary>
        /// Runs the program with registry as MONO_REGISTRY_PATH (none when null) and returns what
        /// it wrote: its log lines and the forms that it opened.
        /// </summary>
        public static string Run(string registry, string answers, params string[] args)
        {
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(Folder, "ScheduledLaunch.Tests.exe") + "\" \"" + answers + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = registry ?? Path.Combine(Path.GetTempPath(), "sl-no-registry");
            using (Process process = Process.Start(start))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                bool ended = process.WaitForExit(30000);
                if (!ended)
                {
                    process.Kill();
                }
                Assert.True(ended, "The program did not end:\n" + output.Result);
                return output.Result;
            }
        }

        /// <summary>
        /// Writes the manifest appId.xml beside the program, and clears that application's state
        /// file and launch mark.
        /// </summary>
        public static string Manifest(string appId, string attributes)
        {
            File.WriteAllText(Path.Combine(Folder, appId + ".xml"),
                "<ScheduledLaunch><" + appId + " resources=\"GlobalStrings\" " + attributes + " /></ScheduledLaunch>");
            File.Delete(StateFile(appId));
            File.Delete(Launched(appId));
            return appId + ".xml";
        }

        /// <summary>
        /// A registry of the test's own: HKLM\key\appId holds the values given (name, value pairs).
        /// </summary>
        public static string Registry(string key, string appId, params string[] values)
        {
            string root = Path.Combine(Path.GetTempPath(), "sl-registry-" + Guid.NewGuid());
            string folder = Path.Combine(root, "LocalMachine", key.ToLower().Replace('\\', '/'), appId.ToLower());
            Directory.CreateDirectory(folder);
            string xml = "<values>";
            for (int i = 0; i < values.Length; i += 2)
            {
                xml += "<value name=\"" + values[i] + "\" type=\"string\">" + values[i + 1] + "</value>";
            }
            File.WriteAllText(Path.Combine(folder, "values.xml"), xml + "</values>");
            return root;
        }

        /// <summary>
        /// The values that start touch, which makes the application's launch mark.
        /// </summary>
        public static string[] Touch(string appId)
        {
            return new[] { "ApplicationPath", "/usr/bin", "ApplicationName", "touch", "ApplicationParams", Launched(appId) };
        }

        public static string Launched(string appId)
        {
            return Path.Combine(Path.GetTempPath(), appId + ".launched");
        }

        public static string StateFile(string appId)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "HP", "ScheduledLaunch", appId + ".xml");
        }

        public static ScheduledData State(string appId)
        {
            using (Stream stream = File.OpenRead(StateFile(appId)))
            {
                return (ScheduledData)new XmlSerializer(typeof(ScheduledData)).Deserialize(stream);
            }
        }

        public static List<string> Forms(string output)
        {
            return output.Split('\n').Where(l => l.StartsWith("FORM ")).ToList();
        }
    }
}
