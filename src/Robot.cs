/*
 * Builds a robot's description from its XML element and the controller's configuration. The
 * constructor first reads the name and other attributes. It then uses Name to fetch up to six
 * joint ranges and the robot type from configuration, each through its own short-lived Controller.
 * Finally it walks the element's subtree for the base frame, elbow offset, joints and upper arm
 * geometry, so ranges and dimensions come from the controller while joints and geometry come from
 * the XML. Any exception goes to ExceptionHelp.ReThrowException with the name Robot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.Controllers;

namespace DRAVEVIO.Robotics.Safety
{
    public class Robot : XmlAttributeReader, IDisposable
    {
        /// <summary>
        /// Readonly, so only the constructor assigns it. It starts at the origin, and an
        /// ElbowOffset element replaces it.
        /// </summary>
        private readonly Position _elbowOffset;

        private double _startSpeedOffset;
        private string _name;
        private string _movedBy;
        private Pose _baseFrame;
        private IGeometry _upperArmGeometry;
        private RobotDimension _robotDimension;
        private List<AxisLimit> _jointBoundaries;
        private List<RobotJoint> _joints;

        public double StartSpeedOffset
        {
            get
            {
                return _startSpeedOffset;
            }

            private set
            {
                _startSpeedOffset = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            private set
            {
                _name = value;
            }
        }

        public string MovedBy
        {
            get
            {
                return _movedBy;
            }

            private set
            {
                _movedBy = value;
            }
        }

        public Pose BaseFrame
        {
            get
            {
                return _baseFrame;
            }

            private set
            {
                _baseFrame = value;
            }
        }

        public Position ElbowOffset
        {
            get
            {
                return _elbowOffset;
            }
        }

        public IGeometry UpperArmGeometry
        {
            get
            {
                return _upperArmGeometry;
            }

            private set
            {
                _upperArmGeometry = value;
            }
        }

        public RobotDimension RobotDimension
        {
            get
            {
                return _robotDimension;
            }

            private set
            {
                _robotDimension = value;
            }
        }


        public List<AxisLimit> JointBoundaries
        {
            get
            {
                return _jointBoundaries;
            }
            private set
            {
                _jointBoundaries = value;
            }
        }

        public List<RobotJoint> Joints
        {
            get
            {
                return _joints;
            }

            private set
            {
                _joints = value;
            }
        }

        public Robot(XmlReader reader)
        {
            try
            {
                // Capacity 6 only sizes the list, so more Joint elements still fit.
                Joints = new List<RobotJoint>(6);
                _elbowOffset = new Position();
                Name = ReadAttributeValue(reader, "name");
                StartSpeedOffset = ReadAttributeValue(reader, "startSpeedOffset", 0.0d);
                MovedBy = ReadAttributeValue(reader, "movedBy");

                // Must come after Name is read, since every configuration key it builds uses Name.
                ReadJointBoundaries();

                using (Controller controller = new Controller())
                {
                    ConfigurationDomain.ConfigurationDatabase configuration = controller.Configuration;
                    try
                    {
                        // Any failure in the lookup or in RobotDimension leaves RobotDimension
                        // null instead of failing the whole robot.
                        RobotDimension = new RobotDimension(configuration.Read(new string[] { "MOC", "ROBOT", Name, "use_robot_type" }));
                    }
                    catch (Exception)
                    {
                        // Robot type was not found. This information can be found in Safety but not in virtual cell.
                        RobotDimension = null;                        
                    }
                }

                // Attributes and configuration are handled before ReadSubtree moves the reader
                // into the element.
                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        switch (subReader.Name)
                        {
                            // A later Baseframe or ElbowOffset replaces an earlier one.
                            case "Baseframe":
                                BaseFrame = new Pose(subReader);
                                break;
                            case "ElbowOffset":
                                _elbowOffset = new Position(subReader);
                                break;
                            case "Joint":                                
                                // Every Joint element is appended in document order, so Joints can
                                // hold any number of entries.
                                RobotJoint j = new RobotJoint(subReader);
                                if (j != null)
                                {
                                    Joints.Add(j);
                                }
                                break;
                            case "UpperArmGeometry":
                                // Only the first upper arm geometry with a known type is kept. An
                                // element whose xs:type maps to Unknown leaves the property null,
                                // so a later element can still set it.
                                if (UpperArmGeometry == null)
                                {
                                    IGeometry geometry = null;

                                    // The type comes from the element's xs:type attribute, and
                                    // Geometry.MapGeometryType decides which names are accepted.
                                    GeometryType geometryType = Geometry.GetGeometryType(subReader);
                                    if(geometryType == GeometryType.Sphere)
                                    {
                                        geometry = new GeometrySphere(subReader);
                                    } 
                                    else if (geometryType == GeometryType.Capsule)
                                    {
                                        geometry = new GeometryCapsule(subReader);
                                    }
                                    else if(geometryType == GeometryType.Lozenge)
                                    {
                                        geometry = new GeometryLozenge(subReader);
                                    }

                                    if(geometry != null)
                                    {
                                        UpperArmGeometry = geometry;
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Robot", exception);
            }
        }

        private void ReadJointBoundaries()
        {
            // Clears the old list before replacing it, so anything still holding the previous list
            // also sees it emptied.
            if (JointBoundaries != null)
            {
                JointBoundaries.Clear();
            }
            JointBoundaries = new List<AxisLimit>();
            using (Controller controller = new Controller())
            {
                ConfigurationDomain.ConfigurationDatabase configuration = controller.Configuration;

                // Configuration keys are zero-based, so i = 1 reads use_joint_0 and i = 6 reads
                // use_joint_5.
                for (int i = 1; i <= 6; i++)
                {
                    string moc = configuration.Read(new string[] { "MOC", "ROBOT", Name, String.Format("use_joint_{0}", i - 1) });
                    // A joint with no configured name or a missing bound adds nothing, so the list
                    // can be shorter than six and its ids can skip numbers. For example, if only
                    // use_joint_0 and use_joint_2 resolve, the ids are 1 and 3.
                    if (!String.IsNullOrEmpty(moc))
                    {
                        // Unlike ExternalAxis, the joint name read here is used directly as the
                        // ARM key, with no JOINT use_arm step.
                        string positiveLimit = configuration.Read(new string[] { "MOC", "ARM", moc, "upper_joint_bound" });
                        string negativeLimit = configuration.Read(new string[] { "MOC", "ARM", moc, "lower_joint_bound" });

                        if (!String.IsNullOrEmpty(positiveLimit) && !String.IsNullOrEmpty(negativeLimit))
                        {
                            // Invariant culture, so the decimal separator is a dot whatever the
                            // machine's locale.
                            double upperBound = Convert.ToDouble(positiveLimit, CultureInfo.InvariantCulture);
                            double lowerBound = Convert.ToDouble(negativeLimit, CultureInfo.InvariantCulture);

                            // i is the one-based joint id, and the lower bound comes first.
                            // Example: bounds "2.9" and "-2.9" give AxisLimit(1, -2.9, 2.9, false).
                            JointBoundaries.Add(new AxisLimit(i, lowerBound, upperBound, false));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only drops the BaseFrame reference. Exceptions here go to ExceptionHelp.HandleException
        /// with the name Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                BaseFrame = null;
            }
            catch (Exception exception)
            {
                Robotics.Dcl.ExceptionHelp.HandleException(this, "Dispose", exception);
            }
        }
    }
}
