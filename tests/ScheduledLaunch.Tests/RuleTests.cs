/*
 * Checks the rules that the jobs rest on, in two ways. Some tests work in this process: they parse
 * arguments, load manifests from temp files, and call private methods of MainProgram and
 * ScheduledLaunch or read their fields by reflection. Others run the whole program through Driver,
 * after SaveState writes a state file beforehand, and then read the program's outcome back through
 * Driver.State. Settings such as LogFile.MaxSize are static, so the test that changes it restores
 * it in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Com.HP.App.HPAppTools;
using CommandLine.Utility;
using Xunit;

namespace ScheduledLaunch.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this Log exists before every test here.
        /// </summary>
        public RuleTests()
        {
            new Log("ScheduledLaunchTests", "log");
        }

        [Fact]
        public void ArgumentsTakeEverySwitchFormAndKeepTheFirstValue()
        {
            // "-A again" must leave a as "one", and the trailing "-f" has no value, so it reads
            // "true". The quotes around three and quoted are stripped, and the backslashes and
            // colon in g's path are kept.
            Arguments args = new Arguments(new[] { "-a", "one", "--b=two", "/c:\"three\"", "-d", "-A", "again", "-e", "'quoted'", "-g", "C:\\dir\\App.xml", "-f" });

            Assert.Equal("one", args["a"]);
            Assert.Equal("two", args["b"]);
            Assert.Equal("three", args["c"]);
            Assert.Equal("true", args["d"]);
            Assert.Equal("quoted", args["e"]);
            Assert.Equal("true", args["f"]);
            Assert.Equal("C:\\dir\\App.xml", args["g"]);
            Assert.Null(args["h"]);
        }

        /// <summary>
        /// Read together, the rows reject a missing -f, a missing -r outside test mode, -? and an
        /// unknown -o outside test mode. The upper-case -T -F row is accepted even with an unknown
        /// -o.
        /// </summary>
        [Theory]
        [InlineData(true, "-r", Driver.Key, "-f", "App.xml")]
        [InlineData(false, "-r", Driver.Key, "-f", "App.xml", "-?")]
        [InlineData(false, "-f", "App.xml", "-o", "remindNow")]
        [InlineData(true, "-T", "-F", "App.xml", "-o", "unknown")]
        [InlineData(false, "-r", Driver.Key, "-f", "App.xml", "-o", "unknown")]
        [InlineData(false, "-t")]
        public void CommandLineChecks(bool valid, params string[] args)
        {
            // The method is private, so it is found by reflection and called on a fresh
            // MainProgram; its boxed bool is compared with valid.
            MethodInfo check = typeof(MainProgram).GetMethod("ProcessCommandLineParameters", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Equal(valid, check.Invoke(new MainProgram(), new object[] { args }));
        }

        /// <summary>
        /// The first three rows fail on a missing delayTimeDays, empty resources and a non-numeric
        /// delay. In the last row A is skipped for its missing delay, B is accepted with 0 days,
        /// and C is never reached.
        /// </summary>
        [Theory]
        [InlineData("<m><A resources='R' /></m>", null)]
        [InlineData("<m><A resources='' delayTimeDays='1' /></m>", null)]
        [InlineData("<m><A resources='R' delayTimeDays='one' /></m>", null)]
        [InlineData("<m><A resources='R' /><B resources='R' delayTimeDays='0' /><C resources='R' delayTimeDays='2' /></m>", "B")]
        public void TheManifestTakesTheFirstValidEntry(string xml, string appId)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, xml);

            ManifestXML manifest = new ManifestXML(file);

            Assert.Equal(appId != null, manifest._initialized);
            if (appId != null)
            {
                // applicationID is read from the class itself, and only checked when the manifest
                // initialized.
                Assert.Equal(appId, ManifestXML.applicationID);
            }
        }

        [Fact]
        public void AKeyMissingFromHklmIsReadFromWow6432Node()
        {
            string manifest = Driver.Manifest("Wow64App", "delayTimeDays=\"1\"");
            // The key exists only under Wow6432Node while -r names the plain key, so the launch
            // mark proves the fallback.
            string registry = Driver.Registry("SOFTWARE\\Wow6432Node\\ScheduledLaunchTests", "Wow64App", Driver.Touch("Wow64App"));

            string output = Driver.Run(registry, "", "-r", Driver.Key, "-f", manifest, "-o", "launchNow");

            Assert.Empty(Driver.Forms(output));
            Assert.True(File.Exists(Driver.Launched("Wow64App")));
        }

        /// <summary>
        /// The caller must create the state folder first; Driver.Manifest only deletes the file,
        /// and File.Create fails in a missing folder.
        /// </summary>
        private static void SaveState(string appId, string launchTime, string lastLaunched, bool dontRemind)
        {
            ScheduledData data = new ScheduledData { LaunchTime = launchTime, LastLaunched = lastLaunched, DontRemind = dontRemind };
            using (Stream stream = File.Create(Driver.StateFile(appId)))
            {
                new XmlSerializer(typeof(ScheduledData)).Serialize(stream, data);
            }
        }

        [Fact]
        public void ASavedLaunchTimeIsKeptAcrossRuns()
        {
            string manifest = Driver.Manifest("KeptTimeApp", "delayTimeDays=\"1\" delayTimeSeconds=\"20\" launchTimerInterval=\"1\"");
            string registry = Driver.Registry(Driver.Key, "KeptTimeApp", Driver.Touch("KeptTimeApp"));
            Directory.CreateDirectory(Path.GetDirectoryName(Driver.StateFile("KeptTimeApp")));
            // The saved launch time lies long in the past, so it is already due. The run must
            // launch and keep it, not replace it with a time 20 seconds ahead.
            SaveState("KeptTimeApp", "20000101000000", "", false);

            Driver.Run(registry, "button_OK", "-r", Driver.Key, "-f", manifest);

            Assert.Equal("20000101000000", Driver.State("KeptTimeApp").LaunchTime);
            Assert.True(File.Exists(Driver.Launched("KeptTimeApp")));
        }

        [Theory]
        [InlineData("20000101000000", false)]
        [InlineData("", true)]
        public void ARecordedLaunchOrDontRemindEndsRemindLaterAtOnce(string lastLaunched, bool dontRemind)
        {
            string manifest = Driver.Manifest("EndedApp", "delayTimeDays=\"1\" delayTimeSeconds=\"1\" launchTimerInterval=\"1\"");
            string registry = Driver.Registry(Driver.Key, "EndedApp", Driver.Touch("EndedApp"));
            Directory.CreateDirectory(Path.GetDirectoryName(Driver.StateFile("EndedApp")));
            SaveState("EndedApp", "", lastLaunched, dontRemind);

            string output = Driver.Run(registry, "", "-r", Driver.Key, "-f", manifest);

            Assert.Empty(Driver.Forms(output));
            Assert.Equal("", Driver.State("EndedApp").LaunchTime);
            Assert.False(File.Exists(Driver.Launched("EndedApp")));
        }

        [Theory]
        [InlineData(CancelOptions.day, 0, 86400, true)]
        [InlineData(CancelOptions.week, 0, 604800, true)]
        [InlineData(CancelOptions.day, 5, 5, true)]
        [InlineData(CancelOptions.week, 5, 5, true)]
        [InlineData(CancelOptions.never, 0, 86400, false)]
        public void TheCancelChoicesSetTheNextDelay(CancelOptions choice, long delayTimeSeconds, long delay, bool continueReminding)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<m><CancelApp resources='R' delayTimeDays='1' delayTimeSeconds='" + delayTimeSeconds + "' /></m>");
            // The instance is not kept; only what its construction leaves behind can reach the
            // ScheduledLaunch built next.
            new ManifestXML(file);
            ScheduledLaunch scheduledLaunch = new ScheduledLaunch(null, true);

            typeof(ScheduledLaunch).GetMethod("HandleCancelDialogOptions", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scheduledLaunch, new object[] { choice });

            // _delayTime is private and read by reflection; its boxed long is compared with delay.
            Assert.Equal(delay, typeof(ScheduledLaunch).GetField("_delayTime", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scheduledLaunch));
            Assert.Equal(continueReminding, scheduledLaunch.continueReminding);
        }

        [Theory]
        [InlineData("button_Cancel,radioButton_DontRemind,button_OK", 2, false)]
        [InlineData("button_Cancel,radioButton_Tomorrow,button_OK,button_OK", 3, true)]
        public void CancellingRemindNowSavesDontRemindOrWaitsForTheNextReminder(string answers, int forms, bool launched)
        {
            string manifest = Driver.Manifest("CancelledApp", "delayTimeDays=\"1\" delayTimeSeconds=\"1\" launchTimerInterval=\"1\"");
            string registry = Driver.Registry(Driver.Key, "CancelledApp", Driver.Touch("CancelledApp"));

            string output = Driver.Run(registry, answers, "-r", Driver.Key, "-f", manifest, "-o", "remindNow");

            Assert.Equal(forms, Driver.Forms(output).Count);
            Assert.Equal(launched, File.Exists(Driver.Launched("CancelledApp")));
            Assert.True(Driver.State("CancelledApp").DontRemind);
        }

        [Fact]
        public void TheLogMovesToTheStoreFileAtMaxSize()
        {
            string store = Path.Combine(Path.GetTempPath(), "ScheduledLaunchRotation_store.log");
            LogFile log = new LogFile("ScheduledLaunchRotation", "log");
            log.Clear();
            // MaxSize is static and shared by every LogFile, so it is restored in the finally
            // block.
            LogFile.MaxSize = 300;
            try
            {
                log.WriteLine(new string('x', 300));
                log.WriteLine("after the first move");
                // The asserts need two moves. The second move replaces the store file, dropping
                // the x's but keeping the line written after the first move, and leaves no live
                // log behind.
                log.WriteLine(new string('y', 300));

                Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "ScheduledLaunchRotation.log")));
                Assert.Contains("after the first move", File.ReadAllText(store));
                Assert.DoesNotContain("xxx", File.ReadAllText(store));
            }
            finally
            {
                LogFile.MaxSize = 1000000;
            }
        }
    }
}
