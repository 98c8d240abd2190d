/*
 * Runs the program end to end through Driver.Run, as its users start it, and checks what each job
 * leaves behind: the forms printed as "FORM" lines, the log output, the launch mark and the saved
 * state file. Each run-based test first calls Driver.Manifest, which writes the manifest and
 * deletes the state file and launch mark, so a mark or state found afterwards comes from this run
 * alone. Most tests also build a registry whose values start touch on that mark, so an existing
 * mark proves a launch. The last two tests call the log and string-resource classes directly in
 * this process.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using Com.HP.App.HPAppTools;
using Com.HP.App.HPToolkit;
using Xunit;

namespace ScheduledLaunch.Tests
{
    /// <summary>
    /// One test for each job of the program, run as its users run it.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The usage box must be the only form, and its texts must carry the version of the
        /// assembly that defines MainProgram, so a stale build is caught.
        /// </summary>
        [Fact]
        public void HelpShowsTheUsageBoxWithTheBuildsVersion()
        {
            // With a null registry, Driver points MONO_REGISTRY_PATH at an empty temp folder. The
            // empty answer list lets the timer close message boxes but click nothing.
            string output = Driver.Run(null, "", "-h");

            Assert.Contains("Version: " + typeof(MainProgram).Assembly.GetName().Version, Assert.Single(Driver.Forms(output)));
            Assert.Contains("Incorrect or incomplete command line parameters", output);
        }

        [Fact]
        public void AMissingManifestIsReportedAndEndsTheProgram()
        {
            // The file is deleted first, so it is surely absent even if an earlier run left one
            // beside the program.
            File.Delete(Path.Combine(Driver.Folder, "Missing.xml"));

            string output = Driver.Run(null, "", "-t", "-f", "Missing.xml");

            // The error box is closed by the driver, and the log line shows that the run stopped
            // at the manifest.
            Assert.Contains("Manifest file not found.", Assert.Single(Driver.Forms(output)));
            Assert.Contains("Manifest failed to initialize.", output);
        }

        [Fact]
        public void TestModeShowsTheReminderThenTheCancelDialogWithoutTheRegistry()
        {
            string manifest = Driver.Manifest("UiTestApp", "delayTimeDays=\"1\"");

            // The driver looks up each answer by name in the last visible form and only dequeues
            // it once found. So button_Cancel is clicked on DialogMain, and the remaining two
            // answers wait for DialogCancel to open.
            string output = Driver.Run(null, "button_Cancel,radioButton_DontRemind,button_OK", "-t", "-f", manifest);

            Assert.Collection(Driver.Forms(output),
                main => Assert.Contains("FORM DialogMain: Scheduled Launch|", main),
                cancel => Assert.Contains("FORM DialogCancel: Scheduled Launch|", cancel));
            // No registry is given, so the absence of any "not found" warning shows that test mode
            // never reads it.
            Assert.DoesNotContain("not found", output);
        }

        /// <summary>
        /// The null row starts with no state file; the other row starts with text that is not valid
        /// state XML. Either way the run must write a fresh state.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("not a state file")]
        public void LaunchNowStartsTheApplicationAndRecordsIt(string oldState)
        {
            string manifest = Driver.Manifest("LaunchNowApp", "delayTimeDays=\"1\"");
            if (oldState != null)
            {
                // On a clean machine the state folder may not exist yet, and File.WriteAllText
                // would then fail.
                Directory.CreateDirectory(Path.GetDirectoryName(Driver.StateFile("LaunchNowApp")));
                File.WriteAllText(Driver.StateFile("LaunchNowApp"), oldState);
            }
            // Touch's values make the program run /usr/bin/touch on the launch mark, so the mark's
            // existence proves the launch.
            string registry = Driver.Registry(Driver.Key, "LaunchNowApp", Driver.Touch("LaunchNowApp"));

            string output = Driver.Run(registry, "", "-r", Driver.Key, "-f", manifest, "-o", "launchNow");

            // launchNow must open no dialog at all, not even a message box.
            Assert.Empty(Driver.Forms(output));
            Assert.True(File.Exists(Driver.Launched("LaunchNowApp")));
            Assert.NotEmpty(Driver.State("LaunchNowApp").LastLaunched);
            Assert.True(Driver.State("LaunchNowApp").DontRemind);
        }

        [Fact]
        public void RemindNowStartsTheApplicationOnOK()
        {
            string manifest = Driver.Manifest("RemindNowApp", "delayTimeDays=\"1\"");
            string registry = Driver.Registry(Driver.Key, "RemindNowApp", Driver.Touch("RemindNowApp"));

            // The only answer is button_OK on the reminder; its click is what starts touch.
            string output = Driver.Run(registry, "button_OK", "-r", Driver.Key, "-f", manifest, "-o", "remindNow");

            Assert.Contains("FORM DialogMain", Assert.Single(Driver.Forms(output)));
            Assert.True(File.Exists(Driver.Launched("RemindNowApp")));
        }

        [Fact]
        public void RemindLaterSavesTheLaunchTimeAndRemindsWhenItIsDue()
        {
            // The delay is 2 seconds, and the launch timer checks every second, so the reminder
            // falls due within the 30-second limit of Driver.Run.
            string manifest = Driver.Manifest("RemindLaterApp", "delayTimeDays=\"1\" delayTimeSeconds=\"2\" launchTimerInterval=\"1\"");
            string registry = Driver.Registry(Driver.Key, "RemindLaterApp", Driver.Touch("RemindLaterApp"));
            DateTime started = DateTime.Now;

            string output = Driver.Run(registry, "button_OK", "-r", Driver.Key, "-f", manifest);

            // LaunchTime is kept to whole seconds, so the range allows for truncation and process
            // start-up. For example, starting at 10:00:00.7 and saving 10:00:02 gives 1.3 s.
            Assert.InRange((DateTime.ParseExact(Driver.State("RemindLaterApp").LaunchTime, "yyyyMMddHHmmss", null) - started).TotalSeconds, 1, 8);
            Assert.Contains("LaunchTime detected", output);
            Assert.Contains("FORM DialogMain", Assert.Single(Driver.Forms(output)));
            Assert.True(File.Exists(Driver.Launched("RemindLaterApp")));
        }

        [Fact]
        public void RemindOnceEndsAfterOneReminderWhateverTheAnswer()
        {
            string manifest = Driver.Manifest("RemindOnceApp", "delayTimeDays=\"1\" delayTimeSeconds=\"1\" launchTimerInterval=\"1\"");
            string registry = Driver.Registry(Driver.Key, "RemindOnceApp", Driver.Touch("RemindOnceApp"));

            // button_Cancel answers the reminder and button_OK the dialog that follows. The
            // remindOnce option must then end the run with exactly those two forms and no launch.
            string output = Driver.Run(registry, "button_Cancel,button_OK", "-r", Driver.Key, "-f", manifest, "-o", "remindOnce");

            Assert.Equal(2, Driver.Forms(output).Count);
            Assert.Contains("continueReminding = True, _remindOnce = True", output);
            Assert.False(File.Exists(Driver.Launched("RemindOnceApp")));
        }

        /// <summary>
        /// The rows cover five cases: the key is stored where -r does not point; the values sit
        /// under another application's name; ApplicationPath is dropped; ApplicationName is
        /// dropped; or the path is a folder that does not exist.
        /// </summary>
        [Theory]
        [InlineData("SOFTWARE\\Elsewhere", "MissingValueApp", "", "not found in Registry in either this exact location")]
        [InlineData(Driver.Key, "OtherApp", "", "Application Registry key:  'MissingValueApp'")]
        [InlineData(Driver.Key, "MissingValueApp", "ApplicationPath", "'ApplicationPath'")]
        [InlineData(Driver.Key, "MissingValueApp", "ApplicationName", "'ApplicationName'")]
        [InlineData(Driver.Key, "MissingValueApp", "file", "'/nowhere\\touch' does not exist")]
        public void RegistryAndLaunchErrorsWarnAndLaunchNothing(string key, string appId, string missing, string warning)
        {
            string manifest = Driver.Manifest("MissingValueApp", "delayTimeDays=\"1\"");
            string[] values = Driver.Touch("MissingValueApp");
            // values[1] is ApplicationPath's value. The "file" row swaps it for /nowhere, so the
            // joined path to touch names no file.
            values[1] = missing == "file" ? "/nowhere" : values[1];
            // drop is the even index of the name to remove, or -1 when missing names no value, as
            // with "" and "file".
            int drop = Array.IndexOf(values, missing);
            // i / 2 != drop / 2 removes the name and its value together. For example,
            // ApplicationName has drop = 2, which removes indices 2 and 3.
            string registry = Driver.Registry(key, appId, drop < 0 ? values : values.Where((v, i) => i / 2 != drop / 2).ToArray());

            string output = Driver.Run(registry, "", "-r", Driver.Key, "-f", manifest, "-o", "launchNow");

            Assert.Contains(warning, Assert.Single(Driver.Forms(output)));
            Assert.False(File.Exists(Driver.Launched("MissingValueApp")));
        }

        [Fact]
        public void TheLogKeepsEveryLineAndGivesItsText()
        {
            LogFile log = new LogFile("ScheduledLaunchTests", "log");
            // Clearing first means that text from an earlier run cannot satisfy the assertions.
            log.Clear();

            log.WriteLine("first message");
            log.WriteLine("second {0}", "message");

            Assert.Contains("first message", log.GetText());
            Assert.Contains("second message", log.GetText());
            // CleanUp must remove the log file from the temp folder, as the next line checks.
            log.CleanUp();
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "ScheduledLaunchTests.log")));
        }

        [Fact]
        public void TheDialogStringsComeFromTheResourcesFileBesideTheExe()
        {
            new Log("ScheduledLaunchTests", "log");
            string folder = Path.Combine(Path.GetTempPath(), "sl-strings");
            Directory.CreateDirectory(folder);
            // This writes a one-key resources file of the test's own, holding two $ placeholders.
            using (ResourceWriter writer = new ResourceWriter(Path.Combine(folder, "Placeholders.resources")))
            {
                writer.AddResource("res_Run", "Start $ now, or $ later");
            }

            // BaseDirectory ends with a separator, and TrimEnd passes the folder without it.
            StringFactory strings = new StringFactory("GlobalStrings", Driver.Folder.TrimEnd('/', '\\'));
            StringFactory placeholders = new StringFactory("Placeholders", folder);

            Assert.Equal("&OK", strings.GetString("res_OK_hk"));
            // A missing key yields a "Key … not found." text instead of an exception.
            Assert.Equal("Key res_Nothing not found.", strings.GetString("res_Nothing"));
            // Given one argument, only the first $ is filled; the second is kept as written.
            Assert.Equal("Start ExampleApp now, or $ later", placeholders.GetString("res_Run", "ExampleApp"));
        }
    }
}
