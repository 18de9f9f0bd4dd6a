/*
 * Checks that each element of a safety configuration file is read with the right values, defaults
 * and unit scaling. Load takes a whole SafetyCfg document and Module takes elements that belong in
 * a drive module, optionally with controller configuration entries, and returns the DriveModule;
 * both come from SafetyConfigurationTests through using static. Each test builds a small XML
 * string, reads one part and compares several values at once as object arrays, so a failure shows
 * the whole tuple. Lengths and positions come back in millimetres, the file value times 1000,
 * while other numbers such as limits, speeds and calibration positions keep their file values.
 */
using System.Collections.Generic;
using System.Linq;
using DRAVEVIO.Robotics.Safety;
using Xunit;
using static DRAVEVIO.Robotics.Safety.Tests.SafetyConfigurationTests;

namespace DRAVEVIO.Robotics.Safety.Tests
{
    /// <summary>
    /// The elements of a configuration file, each read through new SafetyConfiguration(file).
    /// </summary>
    public class ElementTests
    {
        /// <summary>
        /// Shared pose in metres: read as a frame, its translation becomes [500, 0, -5.5] while the
        /// quaternion stays [1, 0, 0.5, 0].
        /// </summary>
        private const string Pose = "<Translation x='0.5' y='0' z='-0.0055'/><Quaternion q1='1' q2='0' q3='0.5' q4='0'/>";

        /// <summary>
        /// Entries are DOMAIN/TYPE/INSTANCE/ATTRIBUTE=value lines stored by path, so their order
        /// does not matter. use_joint_0 ties arm rob1_1 to robot joint 1, so a joint number is the
        /// index plus one.
        /// </summary>
        private static readonly string[] RobotEntries =
        {
            "MOC/ROBOT/ROB_1/use_robot_type=ROB1-2000",
            "MOC/ROBOT/ROB_1/use_joint_0=rob1_1",
            "MOC/ROBOT/ROB_1/use_joint_2=rob1_3",
            "MOC/ARM/rob1_1/upper_joint_bound=2.87",
            "MOC/ARM/rob1_1/lower_joint_bound=-2.87",
            "MOC/ARM/rob1_3/lower_joint_bound=-1.2",
            "MOC/ROBOT/ROB_1/use_joint_1=rob1_2",
            "MOC/ARM/rob1_2/upper_joint_bound=1.9",
            "MOC/ROBOT/ROB_1/use_joint_3=rob1_4"
        };

        [Fact]
        public void ReadsStopFunctions()
        {
            // The second PhysicalInput of GS1 is ignored, and AS1 has only a name, so its optional
            // children stay null.
            List<StopFunction> stops = Load("<SafetyCfg version='1.0'>" +
                "<StopFunction name='GS1' stopType='Stop1' mode='Auto' id='3' protected='true'>" +
                "<PhysicalInput signalName='di1'/><PhysicalInput signalName='di2'/><StatusFunction signalName='do1'/></StopFunction>" +
                "<StopFunction name='AS1'/></SafetyCfg>").StopFunctions;

            // id and protected come back typed as int and bool, so the array holds 3 and true
            // rather than text.
            Assert.Equal(new object[] { "GS1", "Stop1", "Auto", 3, true, "di1", "do1" },
                new object[] { stops[0].Name, stops[0].Type, stops[0].Mode, stops[0].Id, stops[0].Protected, stops[0].PhysicalInput.SignalName, stops[0].StatusFunction.SignalName });
            Assert.Null(stops[1].PhysicalInput);
            Assert.Null(stops[1].StatusFunction);
        }

        [Fact]
        public void ReadsADriveModuleAndItsChildren()
        {
            // Robot, SyncCheck and CyclicBrakeCheck appear twice and each keeps only the first
            // element, while ExternalAxis and the other repeated children collect every element
            // into a list.
            DriveModule module = Load("<SafetyCfg version='1.0'><DriveModuleConfiguration driveModuleId='2' maxSpeedManualMode='0.25'>" +
                "<Robot name='A'/><Robot name='B'/><ExternalAxis/><ExternalAxis/><Tool/><SafeZone/><SafeRange/>" +
                "<ToolPositionSupervision id='4' safeZoneId='5'/><AxisPositionSupervision id='6' safeRangeId='7'/>" +
                "<SyncCheck syncSignal='first'/><SyncCheck syncSignal='second'/>" +
                "<CyclicBrakeCheck testInterval='1'/><CyclicBrakeCheck testInterval='2'/>" +
                "</DriveModuleConfiguration></SafetyCfg>").DriveModules.Single();

            Assert.Equal(2, module.Id);
            // maxSpeedManualMode is a speed and keeps its file value; only lengths are scaled.
            Assert.Equal(0.25, module.MaxSpeedManualMode);
            Assert.Equal("A", module.Robot.Name);
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { module.ExternalAxis.Count, module.Tools.Count, module.SafeZones.Count, module.SafeRanges.Count });
            ToolPositionSupervision tool = Assert.Single(module.ToolPositionSupervisions);
            AxisPositionSupervision axis = Assert.Single(module.AxisPositionSupervisions);
            Assert.Equal(new[] { 4, 5, 6, 7 }, new[] { tool.Id, tool.SafeZoneId, axis.Id, axis.SafeRangeId });
            Assert.Equal("first", module.SyncCheck.SyncSignalName);
            Assert.Equal(1, module.CyclicBrakeCheck.TestInterval);
        }

        [Fact]
        public void ReadsTheRobotWithItsControllerConfiguration()
        {
            // Baseframe and UpperArmGeometry repeat here: the expected frame comes from the second
            // Baseframe, the one holding the full Pose, and the Box geometry is skipped, so the
            // Sphere is kept.
            Robot robot = Module("<Robot name='ROB_1' startSpeedOffset='0.1' movedBy='M1'>" +
                "<Baseframe><Translation x='9'/></Baseframe><Baseframe>" + Pose + "</Baseframe>" +
                "<ElbowOffset x='-0.1' y='0' z='0.2'/><Joint id='1' calPosition='0.5'/><Joint id='2'/>" +
                "<UpperArmGeometry xs:type='Box'/><UpperArmGeometry xs:type='Sphere' radius='0.1'/><UpperArmGeometry xs:type='Capsule'/>" +
                "</Robot>", RobotEntries).Robot;

            Assert.Equal(new object[] { "ROB_1", 0.1, "M1" }, new object[] { robot.Name, robot.StartSpeedOffset, robot.MovedBy });
            // 0.5 m and -0.0055 m become 500 and -5.5; frame text has no fixed decimals, unlike
            // the ElbowOffset position below, which prints two.
            Assert.Equal("[500, 0, -5.5], [1, 0, 0.5, 0]", robot.BaseFrame.ToString());
            Assert.Equal("[-100.00, 0.00, 200.00]", robot.ElbowOffset.ToString());
            Assert.Equal(new[] { 1, 2 }, robot.Joints.Select(j => j.JointId));
            Assert.Equal(0.5, robot.Joints[0].CalPosition);
            // A radius of 0.1 is scaled to 100 millimetres.
            Assert.Equal(100, Assert.IsType<GeometrySphere>(robot.UpperArmGeometry).Radius);
            Assert.Equal("ROB1-2000", robot.RobotDimension.RobotType);
            // Joint 2 has no lower bound, joint 3 no upper bound, joint 4 no arm: only joint 1 stands.
            AxisLimit bound = Assert.Single(robot.JointBoundaries);
            Assert.Equal(new[] { 1, -2.87, 2.87 }, new[] { bound.JointId, bound.LowerLimit, bound.UpperLimit });
        }

        [Fact]
        public void LeavesOutWhatTheControllerConfigurationLacks()
        {
            // No controller entries are given, so the robot type and the bounds have nothing to
            // come from.
            DriveModule module = Module("<Robot name='ROB_1'/><ExternalAxis name='M7'><Joint jointId='7'/></ExternalAxis>");

            // An empty robot type yields no RobotDimension rather than an exception, although the
            // RobotDimension constructor refuses an empty type.
            Assert.Null(module.Robot.RobotDimension);
            Assert.Empty(module.Robot.JointBoundaries);
            Assert.Null(module.ExternalAxis[0].JointBoundaries);
        }

        [Fact]
        public void ReadsAnExternalAxisWithItsJointBounds()
        {
            // The bounds are found from the axis name to its joint (SINGLE M7 use_joint), to the
            // arm (JOINT J7 use_arm), to the limits (ARM A7). M8 names the same joint, yet only
            // the first axis is checked. The first Baseframe, the first Joint and the second
            // Transmission give the expected values.
            ExternalAxis axis = Module("<ExternalAxis name='M7' axisType='FREE_rot'>" +
                "<Baseframe>" + Pose + "</Baseframe><Baseframe><Translation x='9'/></Baseframe>" +
                "<Joint jointId='7' servoLag='0.05' servoDelay='12' calPosition='0.3' maxSpeedManualMode='0.25'>" +
                "<Transmission transmJoint='1'/><Transmission transmJoint='1.5' rotatingMove='true'/>" +
                "<MeasurementChannel node='2' link='1' boardPosition='7' minSquareXYSum='0.1' maxSquareXYSum='2'/>" +
                "<BrakeRampSupervision delay='100' decel='2.5' startSpeedOffset='0.1' deactivate='true'/></Joint>" +
                "<Joint jointId='8'/></ExternalAxis><ExternalAxis name='M8'/>",
                "MOC/SINGLE/M7/use_joint=J7", "MOC/JOINT/J7/use_arm=A7", "MOC/ARM/A7/upper_joint_bound=5", "MOC/ARM/A7/lower_joint_bound=-1",
                "MOC/SINGLE/M8/use_joint=J7").ExternalAxis[0];

            Assert.Equal("M7", axis.Name);
            Assert.Equal(ExternalAxis.AxisType.FreeRot, axis.Type);
            Assert.Equal("[500, 0, -5.5], [1, 0, 0.5, 0]", axis.BaseFrame.ToString());
            Joint joint = axis.Joint;
            // Servo, calibration and speed values keep their file values; servoDelay comes back as
            // the integer 12.
            Assert.Equal(new object[] { 7, 0.05, 12, 0.3, 0.25 }, new object[] { joint.JointId, joint.ServoLag, joint.ServoDelay, joint.CalPosition, joint.MaxSpeedManualMode });
            Assert.Equal(new object[] { 1.5, true }, new object[] { joint.Transmission.TransmJoint, joint.Transmission.RotatingMove });
            MeasurementChannel channel = joint.MeasurementChannel;
            // maxSquareXYSum='2' is read as a double, so it is written 2.0, because the object
            // array compares with Equals and a boxed int 2 would not match.
            Assert.Equal(new object[] { 2, 1, 7, 0.1, 2.0 }, new object[] { channel.Node, channel.Link, channel.BoardPosition, channel.MinSquareXYSum, channel.MaxSquareXYSum });
            BrakeRampSupervision ramp = joint.BrakeRampSupervision;
            Assert.Equal(new object[] { 100, 2.5, 0.1, true }, new object[] { ramp.Delay, ramp.Decel, ramp.StartSpeedOffset, ramp.Deactivate });
            // The JointId 7 comes from the XML joint and the limits from arm A7; AllowInside stays
            // false because nothing sets it. -1.0 and 5.0 are doubles for the same reason as
            // above.
            Assert.Equal(new object[] { 7, -1.0, 5.0, false }, new object[] { axis.JointBoundaries.JointId, axis.JointBoundaries.LowerLimit, axis.JointBoundaries.UpperLimit, axis.JointBoundaries.AllowInside });
        }

        [Theory]
        [InlineData("track", ExternalAxis.AxisType.Track)]
        [InlineData("Rail", ExternalAxis.AxisType.Unknown)]
        public void MapsTheAxisTypeInAnyCase(string text, ExternalAxis.AxisType type)
        {
            // Matching ignores case, so "track" gives Track, and a name with no match such as
            // "Rail" gives Unknown rather than an error.
            Assert.Equal(type, Module("<ExternalAxis axisType='" + text + "'/>").ExternalAxis[0].Type);
        }

        [Fact]
        public void ReadsAToolWithItsGeometries()
        {
            // The Description text loses its line breaks and spaces. Of five ToolGeometry
            // elements, the Box and the one whose type lacks the xs prefix are dropped, leaving
            // three.
            Tool tool = Module("<Tool id='3' name='tGrip' activationSignal='di_tool'>" +
                "<Description>\r\n  Gripper \n</Description><TCP x='0' y='0.1' z='0.3'/><ToolOrientation q1='0.5' q2='0.5' q3='0.5' q4='0.5'/>" +
                "<ToolGeometry xs:type='Sphere' name='s' radius='0.05'><Center z='0.2'/></ToolGeometry>" +
                "<ToolGeometry xs:type='Box'/><ToolGeometry type='Sphere'/>" +
                "<ToolGeometry xs:type='Capsule' radius='0.02'><Start z='0.1'/><End z='0.3'/></ToolGeometry>" +
                "<ToolGeometry xs:type='Lozenge' radius='0.01' width='0.4' height='0.2'><Pose>" + Pose + "</Pose></ToolGeometry>" +
                "<SpeedSupervisionPoint x='0.1' y='0' z='0.3'/><SpeedSupervisionPoint x='-0.1'/>" +
                "<StatusFunction signalName='do_tool'/></Tool>").Tools[0];

            Assert.Equal(new object[] { 3, "tGrip", "di_tool", "Gripper", "do_tool" },
                new object[] { tool.Id, tool.Name, tool.ActivationSignal, tool.Description, tool.StatusFunction.SignalName });
            // A TCP of 0.1 and 0.3 m becomes 100 and 300 mm; Frame pairs that translation with the
            // ToolOrientation quaternion, which is not scaled.
            Assert.Equal("[0.00, 100.00, 300.00]", tool.CenterPoint.ToString());
            Assert.Equal(new[] { 0, 100, 300, 0.5, 0.5, 0.5, 0.5 },
                new[] { tool.Frame.Trans.X, tool.Frame.Trans.Y, tool.Frame.Trans.Z, tool.Frame.Rot.Q1, tool.Frame.Rot.Q2, tool.Frame.Rot.Q3, tool.Frame.Rot.Q4 });
            Assert.Equal(3, tool.Geometries.Count);
            GeometrySphere sphere = Assert.IsType<GeometrySphere>(tool.Geometries[0]);
            // A sphere radius of 0.05 becomes 50, and its Center z of 0.2 becomes 200.
            Assert.Equal(new object[] { "s", 50.0, "[0.00, 0.00, 200.00]" }, new object[] { sphere.Name, sphere.Radius, sphere.Center.ToString() });
            GeometryCapsule capsule = Assert.IsType<GeometryCapsule>(tool.Geometries[1]);
            Assert.Equal(new object[] { 20.0, 100.0, 300.0 }, new object[] { capsule.Radius, capsule.Start.Z, capsule.End.Z });
            GeometryLozenge lozenge = Assert.IsType<GeometryLozenge>(tool.Geometries[2]);
            // The lozenge's radius, width and height are scaled like positions, and so is its pose
            // translation: x 0.5 becomes 500.
            Assert.Equal(new object[] { 10.0, 400.0, 200.0, 500.0 }, new object[] { lozenge.Radius, lozenge.Width, lozenge.Height, lozenge.Pose.Frame.Trans.X });
            // Speed supervision points here come from lowercase x, y, z and are scaled; a missing
            // coordinate reads as zero, as in the second point.
            Assert.Equal(new[] { "[100.00, 0.00, 300.00]", "[-100.00, 0.00, 0.00]" }, tool.SpeedSupervisionPoints.Select(p => p.ToString()));
        }

        [Fact]
        public void ReadsSafeZonesAndSafeRanges()
        {
            // Zone heights and polygon points are lengths and get scaled, while SafeRange axis
            // limits do not.
            DriveModule module = Module("<SafeZone name='Cell' id='1' bottom='-0.5' top='2' speedLimitPriority='High'>" +
                "<Description>Cell</Description><Point x='-1' y='-1'/><Point x='2' y='-1'/><Point x='2' y='1.5'/></SafeZone>" +
                "<SafeRange name='R1' id='2'><Description>Range</Description>" +
                "<AxisLimit jointId='1' lowerLimit='-1.5' upperLimit='1.5' allowInside='true'/><AxisLimit jointId='7'/></SafeRange>");

            SafeZone zone = module.SafeZones[0];
            Assert.Equal(new object[] { "Cell", 1, -500.0, 2000.0, "High", "Cell" }, new object[] { zone.Name, zone.Id, zone.Bottom, zone.Top, zone.SpeedLimitPriority, zone.Description });
            // Points keep their file order, flattened here to x, y pairs: (-1, -1) becomes (-1000,
            // -1000).
            Assert.Equal(new[] { -1000.0, -1000, 2000, -1000, 2000, 1500 }, zone.Points.SelectMany(p => new[] { p.X, p.Y }));
            SafeRange range = module.SafeRanges[0];
            Assert.Equal(new object[] { "R1", 2, "Range" }, new object[] { range.Name, range.Id, range.Description });
            // The second AxisLimit has only a jointId and is still kept.
            Assert.Equal(new object[] { 1, -1.5, 1.5, true, 7 }, new object[] { range.AxisLimits[0].JointId, range.AxisLimits[0].LowerLimit, range.AxisLimits[0].UpperLimit, range.AxisLimits[0].AllowInside, range.AxisLimits[1].JointId });
        }

        /// <summary>
        /// The second case shows that an empty syncSignal reads as null signal and status names and
        /// turns soft sync on.
        /// </summary>
        [Theory]
        [InlineData("syncSignal='di_sync' syncStatus='do_sync'", "di_sync", "do_sync", false)]
        [InlineData("syncSignal=''", null, null, true)]
        public void ReadsTheSyncCheck(string attributes, string signal, string status, bool soft)
        {
            SyncCheck sync = Module("<SyncCheck " + attributes + "><SyncPosition jointId='1' positionValue='30.5'/><SyncPosition jointId='2'/></SyncCheck>").SyncCheck;

            Assert.Equal(new object[] { signal, status, soft }, new object[] { sync.SyncSignalName, sync.SyncStatusName, sync.IsSoftSyncEnabled });
            // positionValue is not scaled, and a SyncPosition without it reads as 0.
            Assert.Equal(new[] { 1, 30.5, 2, 0 }, sync.SyncPositions.SelectMany(p => new[] { p.JointId, p.Position }));
        }

        [Fact]
        public void ReadsTheCyclicBrakeCheckJointsWithAPositiveId()
        {
            // The attribute standstillToleranceCBC fills StandstillTolerance. Of the four joints,
            // id 0 and the one without an id are dropped, and a joint without enabled reads as
            // false.
            CyclicBrakeCheck check = Module("<CyclicBrakeCheck testInterval='48' preWarningTime='2' warningOnly='true' minExpectedControlError='0.02' standstillToleranceCBC='0.01'>" +
                "<Joint id='1' enabled='true'/><Joint id='0' enabled='true'/><Joint enabled='true'/><Joint id='3'/></CyclicBrakeCheck>").CyclicBrakeCheck;

            // 48 and 2 are written as ints and 0.02 and 0.01 as doubles, so that each boxed value
            // equals the property it is compared with.
            Assert.Equal(new object[] { 48, 2, true, 0.02, 0.01 }, new object[] { check.TestInterval, check.PreWarningTime, check.WarningOnly, check.MinExpectedControlError, check.StandstillTolerance });
            Assert.Equal(new object[] { 1, true, 3, false }, check.Joints.SelectMany(j => new object[] { j.Id, j.Enabled }));
        }
    }
}
