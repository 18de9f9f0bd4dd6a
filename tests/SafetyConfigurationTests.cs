/*
 * Builds small XML texts, writes each one to a single fixed file in the temp folder and reads it
 * back through the SafetyConfiguration constructor, checking version handling, the controller
 * type, stop functions, drive modules and their joint limits. Every read goes through Load, which
 * first sets the configuration database entries and the installed options on process-wide objects
 * and only then constructs the configuration. Module wraps the given children in one drive module
 * element. Errors are checked by exception type and message, and for bad attribute values also by
 * what reaches the Trace listeners.
 */
using System;
using System.Diagnostics;
using System.IO;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Controllers.SystemInfoDomain;
using DRAVEVIO.Robotics.Safety;
using Xunit;

// The controller stand-in keeps its entries and options for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.Robotics.Safety.Tests
{
    public class SafetyConfigurationTests
    {
        /// <summary>
        /// Expected error messages end with this bare name rather than the full temp path, and
        /// every load shares this one file.
        /// </summary>
        internal const string FileName = "safecfg-test.xml";

        /// <summary>
        /// Writes the text into FileName and reads it with the controller entries and options given.
        /// </summary>
        internal static SafetyConfiguration Load(string xml, string[] entries = null, params string[] options)
        {
            // A null list becomes an empty array, so the database is reloaded on every call, even
            // when a test passes no entries.
            ConfigurationDomain.ConfigurationDatabase.Load(entries ?? new string[0]);
            SystemInfo.SetInstalledOptions(options);
            string path = Path.Combine(Path.GetTempPath(), FileName);
            File.WriteAllText(path, xml);
            try
            {
                return new SafetyConfiguration(path);
            }
            finally
            {
                // The file is deleted whether the constructor returns or throws, so a failed parse
                // leaves no text behind for the next test.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Reads a file with one drive module holding the given children and returns that module.
        /// </summary>
        internal static DriveModule Module(string children, params string[] entries)
        {
            // Only entries are passed, with no options, and the xs namespace is declared on the
            // root.
            return Load("<SafetyCfg version='1.0' xmlns:xs='http://www.w3.org/2001/XMLSchema-instance'><DriveModuleConfiguration>" +
                children + "</DriveModuleConfiguration></SafetyCfg>", entries).DriveModules[0];
        }

        [Fact]
        public void LoadsDriveModulesAndStopFunctions()
        {
            // The entries map ROB_1's joint 0 to arm rob1_1 and give that arm bounds of -2.87 and
            // 2.87.
            SafetyConfiguration cfg = Load(
                "<SafetyCfg version='1.0'>" +
                "<DriveModuleConfiguration driveModuleId='1'><Robot name='ROB_1'/></DriveModuleConfiguration>" +
                "<StopFunction name='GS1'/></SafetyCfg>",
                new[] { "MOC/ROBOT/ROB_1/use_joint_0=rob1_1", "MOC/ARM/rob1_1/upper_joint_bound=2.87", "MOC/ARM/rob1_1/lower_joint_bound=-2.87" });

            Assert.Equal("1.0", cfg.ConfigVersion);
            Assert.Equal(SafetyCtrlType.None, cfg.Type);
            Assert.Equal("GS1", Assert.Single(cfg.StopFunctions).Name);
            AxisLimit bound = Assert.Single(Assert.Single(cfg.DriveModules).Robot.JointBoundaries);
            // JointId is expected to be 1 for the entry under use_joint_0, and the int widens to
            // double so all three values share one array.
            Assert.Equal(new[] { 1, -2.87, 2.87 }, new[] { bound.JointId, bound.LowerLimit, bound.UpperLimit });
            cfg.Dispose();
            // After Dispose, DriveModules reads as null.
            Assert.Null(cfg.DriveModules);
        }

        [Theory]
        [InlineData("<SafetyCfg>", "File not valid: " + FileName)]
        [InlineData("<SafetyCfg version='2.0'>", "Configuration file version 2.0 is not supported for: " + FileName)]
        public void RefusesAMissingOrOtherVersion(string start, string message)
        {
            // A missing version and an unsupported one both throw GeneralException.
            GeneralException exc = Assert.Throws<GeneralException>(() => Load(start + "<StopFunction/></SafetyCfg>"));
            Assert.Equal(message, exc.Message);
        }

        [Fact]
        public void ReadsNothingWithoutSafetyCfg()
        {
            // With another root element, even the StopFunction child is skipped, but the lists
            // come back empty rather than null.
            SafetyConfiguration cfg = Load("<Other><StopFunction/></Other>");

            Assert.Null(cfg.ConfigVersion);
            Assert.Empty(cfg.StopFunctions);
            Assert.Empty(cfg.DriveModules);
        }

        [Fact]
        public void RefusesAMissingOrEmptyFileName()
        {
            Assert.Throws<ArgumentNullException>(() => new SafetyConfiguration(null));
            Assert.Throws<ArgumentNullException>(() => new SafetyConfiguration(""));
            // For a file that does not exist, the message holds just missing.xml, not the full
            // path.
            FileNotFoundException exc = Assert.Throws<FileNotFoundException>(() => new SafetyConfiguration(Path.Combine(Path.GetTempPath(), "none", "missing.xml")));
            Assert.Equal("missing.xml", exc.Message);
        }

        [Theory]
        [InlineData(SafetyCtrlType.Pro, "SAFEMOVEBASIC", "SAFEMOVEPRO")]
        [InlineData(SafetyCtrlType.Basic, "SAFEMOVEBASIC")]
        [InlineData(SafetyCtrlType.None, "OTHER")]
        public void TakesTheTypeFromTheOptions(SafetyCtrlType type, params string[] options)
        {
            // Pro needs both options, SAFEMOVEBASIC alone gives Basic, and an unrelated option
            // gives None.
            Assert.Equal(type, Load("<SafetyCfg version='1.0'/>", null, options).Type);
        }

        [Theory]
        [InlineData("<DriveModuleConfiguration driveModuleId='1.5'/>", "ReadAttributeValue: driveModuleId", "DriveModule")]
        [InlineData("<StopFunction protected='yes'/>", "ReadAttributeValue: protected", "StopFunction")]
        public void PassesABadValueOnWithItsAttributeTraced(string element, string context, string reader)
        {
            StringWriter trace = new StringWriter();
            TextWriterTraceListener listener = new TextWriterTraceListener(trace);
            // Trace.Listeners is global, so the listener is removed in finally even when the
            // assert fails.
            Trace.Listeners.Add(listener);
            try
            {
                Assert.Throws<FormatException>(() => Load("<SafetyCfg version='1.0'>" + element + "</SafetyCfg>"));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            // Flushing pushes any buffered text into the StringWriter before it is read.
            listener.Flush();
            // Besides the attribute name, the trace must hold the reader name twice in a row and
            // SafetyConfiguration twice in a row.
            Assert.Contains(context, trace.ToString());
            Assert.Contains(reader + " " + reader, trace.ToString());
            Assert.Contains("SafetyConfiguration SafetyConfiguration", trace.ToString());
        }
    }
}
