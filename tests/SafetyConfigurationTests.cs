using System;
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
        /// Writes the text into a new file and reads it with the controller entries and options given.
        /// </summary>
        internal static SafetyConfiguration Load(string xml, string[] entries = null, params string[] options)
        {
            ConfigurationDomain.ConfigurationDatabase.Load(entries ?? new string[0]);
            SystemInfo.SetInstalledOptions(options);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, xml);
            try
            {
                return new SafetyConfiguration(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadsDriveModulesAndStopFunctions()
        {
            SafetyConfiguration cfg = Load(
                "<SafetyCfg version=\"1.0\">" +
                "<DriveModuleConfiguration driveModuleId=\"1\"><Robot name=\"ROB_1\"/></DriveModuleConfiguration>" +
                "<StopFunction name=\"GS1\"/></SafetyCfg>",
                new[] { "MOC/ROBOT/ROB_1/use_joint_0=rob1_1", "MOC/ARM/rob1_1/upper_joint_bound=2.87", "MOC/ARM/rob1_1/lower_joint_bound=-2.87" });

            Assert.Equal("1.0", cfg.ConfigVersion);
            Assert.Equal(SafetyCtrlType.None, cfg.Type);
            Assert.Equal("GS1", Assert.Single(cfg.StopFunctions).Name);
            AxisLimit bound = Assert.Single(Assert.Single(cfg.DriveModules).Robot.JointBoundaries);
            Assert.Equal(new[] { 1, -2.87, 2.87 }, new[] { bound.JointId, bound.LowerLimit, bound.UpperLimit });
            cfg.Dispose();
            Assert.Null(cfg.DriveModules);
        }
    }
}
