/*
 * Command-line reader that loads a safety configuration file and prints each part it read on its
 * own line, after optionally filling the controller configuration database from a second, text
 * file. Main checks the arguments, loads the controller entries, builds the SafetyConfiguration in
 * a using block and hands it to Print. Print walks the stop functions, then each drive module with
 * its robot, external axes, tools, zones, ranges, supervisions, sync check and brake check.
 * PrintLimits and Describe format the repeated axis limits and the three geometry shapes. A thrown
 * exception ends the run with its message and exit code 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DRAVEVIO.Robotics.Controllers;
using DRAVEVIO.Robotics.Safety;

namespace DRAVEVIO.Robotics.Safety.Example
{
    /// <summary>
    /// Reads a safety configuration file and prints what the library read, a line each.
    /// Usage: SAFECFG.xml [CONTROLLER-CONFIG]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no file name there is nothing to read, so the usage text goes to standard error
            // with exit code 1, the same code a failed read gives below.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- SAFECFG.xml [CONTROLLER-CONFIG]");
                return 1;
            }
            try
            {
                // The host's part: hand the controller configuration to the controller stand-in.
                if (args.Length > 1)
                {
                    // This runs before the SafetyConfiguration is built, so the entries are in
                    // place when the file is read. A line whose '=' is its first character is
                    // skipped too. Without this argument the static database holds nothing in a
                    // fresh process, every Read answers an empty string, and the robot type and
                    // joint bounds are left out.
                    ConfigurationDomain.ConfigurationDatabase.Load(File.ReadAllLines(args[1]));
                }
                using (SafetyConfiguration cfg = new SafetyConfiguration(args[0]))
                {
                    Print(cfg);
                }
                return 0;
            }
            catch (Exception exc)
            {
                // Every failure, from a missing file to a malformed element, ends here; only the
                // message is written, not the type or stack.
                Console.Error.WriteLine(exc.Message);
                return 1;
            }
        }

        private static void Print(SafetyConfiguration cfg)
        {
            // Doubles and enums passed straight to Console.WriteLine are formatted in the current
            // culture, while Position and Pose objects give culture-invariant text of their own,
            // as ReaderTests checks under de-DE.
            Console.WriteLine("Version {0}, controller type {1}", cfg.ConfigVersion, cfg.Type);
            foreach (StopFunction stop in cfg.StopFunctions)
            {
                // A stop function without PhysicalInput or StatusFunction holds null there; the
                // checks pass null to the format, which writes an empty field. Only the first
                // PhysicalInput of an element is kept, so one signal name is printed.
                Console.WriteLine("StopFunction {0}: id {1}, stopType {2}, mode {3}, protected {4}, input {5}, status {6}",
                    stop.Name, stop.Id, stop.Type, stop.Mode, stop.Protected,
                    stop.PhysicalInput == null ? null : stop.PhysicalInput.SignalName,
                    stop.StatusFunction == null ? null : stop.StatusFunction.SignalName);
            }
            foreach (DriveModule module in cfg.DriveModules)
            {
                Console.WriteLine("DriveModule {0}: maxSpeedManualMode {1}", module.Id, module.MaxSpeedManualMode);
                // Robot is null when the module has no Robot element; with several, only the first
                // is read.
                Robot robot = module.Robot;
                if (robot != null)
                {
                    // RobotDimension is null when the controller configuration gives no robot
                    // type, so the type field prints empty.
                    Console.WriteLine("  Robot {0}: startSpeedOffset {1}, movedBy {2}, type {3}", robot.Name, robot.StartSpeedOffset,
                        robot.MovedBy, robot.RobotDimension == null ? null : robot.RobotDimension.RobotType);
                    // The frame prints its translation in millimetres and then the quaternion; a
                    // Translation x='0.5' shows as 500.
                    Console.WriteLine("    Baseframe {0}", robot.BaseFrame);
                    Console.WriteLine("    ElbowOffset {0}", robot.ElbowOffset);
                    foreach (RobotJoint joint in robot.Joints)
                    {
                        Console.WriteLine("    Joint {0}: calPosition {1}", joint.JointId, joint.CalPosition);
                    }
                    // JointBoundaries lists only joints whose arm has both bounds in the
                    // controller configuration; when it is empty PrintLimits writes nothing.
                    PrintLimits("    Bounds", robot.JointBoundaries);
                    // UpperArmGeometry can be null, which Describe prints as "none".
                    Console.WriteLine("    UpperArmGeometry {0}", Describe(robot.UpperArmGeometry));
                }
                foreach (ExternalAxis axis in module.ExternalAxis)
                {
                    Console.WriteLine("  ExternalAxis {0}: type {1}, baseframe {2}", axis.Name, axis.Type, axis.BaseFrame);
                    // Joint is null when the axis element has no Joint child; with several, the
                    // first is read.
                    Joint joint = axis.Joint;
                    if (joint != null)
                    {
                        Console.WriteLine("    Joint {0}: servoLag {1}, servoDelay {2}, calPosition {3}, maxSpeedManualMode {4}",
                            joint.JointId, joint.ServoLag, joint.ServoDelay, joint.CalPosition, joint.MaxSpeedManualMode);
                        if (joint.Transmission != null)
                        {
                            Console.WriteLine("    Transmission: transmJoint {0}, rotatingMove {1}", joint.Transmission.TransmJoint, joint.Transmission.RotatingMove);
                        }
                        MeasurementChannel channel = joint.MeasurementChannel;
                        if (channel != null)
                        {
                            Console.WriteLine("    MeasurementChannel: node {0}, link {1}, boardPosition {2}, squareXYSum {3} to {4}",
                                channel.Node, channel.Link, channel.BoardPosition, channel.MinSquareXYSum, channel.MaxSquareXYSum);
                        }
                        BrakeRampSupervision ramp = joint.BrakeRampSupervision;
                        if (ramp != null)
                        {
                            Console.WriteLine("    BrakeRampSupervision: delay {0}, decel {1}, startSpeedOffset {2}, deactivate {3}",
                                ramp.Delay, ramp.Decel, ramp.StartSpeedOffset, ramp.Deactivate);
                        }
                    }
                    // An external axis holds at most one AxisLimit, null when the controller
                    // configuration has no bounds for it; the one-item list lets it share
                    // PrintLimits with the robot's bounds.
                    if (axis.JointBoundaries != null)
                    {
                        PrintLimits("    Bounds", new List<AxisLimit> { axis.JointBoundaries });
                    }
                }
                foreach (Tool tool in module.Tools)
                {
                    Console.WriteLine("  Tool {0} {1}: activation {2}, status {3}, description \"{4}\"", tool.Id, tool.Name, tool.ActivationSignal,
                        tool.StatusFunction == null ? null : tool.StatusFunction.SignalName, tool.Description);
                    Console.WriteLine("    TCP {0}, orientation {1}", tool.CenterPoint, tool.Orientation == null ? null : tool.Orientation.Orientation);
                    // Geometries holds only sphere, capsule and lozenge entries, since other types
                    // are dropped while reading.
                    foreach (IGeometry geometry in tool.Geometries)
                    {
                        Console.WriteLine("    Geometry {0}", Describe(geometry));
                    }
                    foreach (Position point in tool.SpeedSupervisionPoints)
                    {
                        Console.WriteLine("    SpeedSupervisionPoint {0}", point);
                    }
                }
                foreach (SafeZone zone in module.SafeZones)
                {
                    Console.WriteLine("  SafeZone {0} {1}: bottom {2}, top {3}, priority {4}, description \"{5}\"",
                        zone.Id, zone.Name, zone.Bottom, zone.Top, zone.SpeedLimitPriority, zone.Description);
                    foreach (Position2D point in zone.Points)
                    {
                        // Coordinates are already in millimetres here: a file value of 2 prints as
                        // 2000.
                        Console.WriteLine("    Point [{0}, {1}]", point.X, point.Y);
                    }
                }
                foreach (SafeRange range in module.SafeRanges)
                {
                    Console.WriteLine("  SafeRange {0} {1}: description \"{2}\"", range.Id, range.Name, range.Description);
                    // Axis limits print as read, with no scaling.
                    PrintLimits("    Limit", range.AxisLimits);
                }
                foreach (ToolPositionSupervision supervision in module.ToolPositionSupervisions)
                {
                    Console.WriteLine("  ToolPositionSupervision {0}: safe zone {1}", supervision.Id, supervision.SafeZoneId);
                }
                foreach (AxisPositionSupervision supervision in module.AxisPositionSupervisions)
                {
                    Console.WriteLine("  AxisPositionSupervision {0}: safe range {1}", supervision.Id, supervision.SafeRangeId);
                }
                SyncCheck sync = module.SyncCheck;
                if (sync != null)
                {
                    // An empty syncSignal gives null signal and status names with soft sync on, so
                    // both names print empty.
                    Console.WriteLine("  SyncCheck: signal {0}, status {1}, soft sync {2}", sync.SyncSignalName, sync.SyncStatusName, sync.IsSoftSyncEnabled);
                    foreach (SyncPosition position in sync.SyncPositions)
                    {
                        Console.WriteLine("    SyncPosition joint {0}: {1}", position.JointId, position.Position);
                    }
                }
                CyclicBrakeCheck brakeCheck = module.CyclicBrakeCheck;
                if (brakeCheck != null)
                {
                    Console.WriteLine("  CyclicBrakeCheck: testInterval {0}, preWarningTime {1}, warningOnly {2}, minExpectedControlError {3}, standstillTolerance {4}",
                        brakeCheck.TestInterval, brakeCheck.PreWarningTime, brakeCheck.WarningOnly, brakeCheck.MinExpectedControlError, brakeCheck.StandstillTolerance);
                    // Joints with id 0 or no id were dropped while reading, so they never appear
                    // here.
                    foreach (CyclicBrakeCheck.Joint joint in brakeCheck.Joints)
                    {
                        Console.WriteLine("    Joint {0}: enabled {1}", joint.Id, joint.Enabled);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one line per limit, prefixed with the caller's label and indent.
        /// </summary>
        private static void PrintLimits(string label, List<AxisLimit> limits)
        {
            foreach (AxisLimit limit in limits)
            {
                Console.WriteLine("{0} joint {1}: {2} to {3}, allowInside {4}", label, limit.JointId, limit.LowerLimit, limit.UpperLimit, limit.AllowInside);
            }
        }

        /// <summary>
        /// Tries the three concrete classes in turn with as-casts; a null geometry or any other
        /// IGeometry falls through to "none". Lengths are millimetres, so a file radius of 0.05
        /// shows as 50.
        /// </summary>
        private static string Describe(IGeometry geometry)
        {
            GeometrySphere sphere = geometry as GeometrySphere;
            if (sphere != null)
            {
                return string.Format("Sphere {0}: radius {1}, center {2}", sphere.Name, sphere.Radius, sphere.Center);
            }
            GeometryCapsule capsule = geometry as GeometryCapsule;
            if (capsule != null)
            {
                return string.Format("Capsule {0}: radius {1}, from {2} to {3}", capsule.Name, capsule.Radius, capsule.Start, capsule.End);
            }
            GeometryLozenge lozenge = geometry as GeometryLozenge;
            if (lozenge != null)
            {
                return string.Format("Lozenge {0}: radius {1}, width {2}, height {3}, pose {4}", lozenge.Name, lozenge.Radius, lozenge.Width, lozenge.Height, lozenge.Pose);
            }
            return "none";
        }
    }
}
