/*
 * Reads one joint's settings from an XML element: five numeric attributes and up to three nested
 * parts, Transmission, MeasurementChannel and BrakeRampSupervision, each built from its own
 * element by the subtree loop. ExternalAxis keeps the first Joint it finds and uses its JointId to
 * tag the AxisLimit it derives from controller configuration. All setters are private, so nothing
 * outside the class can change the values once the object is built.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class Joint : XmlAttributeReader
    {
        private int _jointId;
        private double _servoLag;
        private int _servoDelay;
        private double _calPosition;
        private double _maxSpeedManualMode;
        private Transmission _transmission;
        private MeasurementChannel _measurementChannel;
        private BrakeRampSupervision _brakeRampSupervision;

        public int JointId
        {
            get
            {
                return _jointId;
            }

            private set
            {
                _jointId = value;
            }
        }

        public double ServoLag
        {
            get
            {
                return _servoLag;
            }

            private set
            {
                _servoLag = value;
            }
        }

        public int ServoDelay
        {
            get
            {
                return _servoDelay;
            }

            private set
            {
                _servoDelay = value;
            }
        }

        public double CalPosition
        {
            get
            {
                return _calPosition;
            }

            private set
            {
                _calPosition = value;
            }
        }

        public double MaxSpeedManualMode
        {
            get
            {
                return _maxSpeedManualMode;
            }

            private set
            {
                _maxSpeedManualMode = value;
            }
        }

        public Transmission Transmission
        {
            get
            {
                return _transmission;
            }

            private set
            {
                _transmission = value;
            }
        }

        public MeasurementChannel MeasurementChannel
        {
            get
            {
                return _measurementChannel;
            }

            private set
            {
                _measurementChannel = value;
            }
        }

        public BrakeRampSupervision BrakeRampSupervision
        {
            get
            {
                return _brakeRampSupervision;
            }

            private set
            {
                _brakeRampSupervision = value;
            }
        }

        public Joint(XmlReader reader)
        {
            try
            {
                // Values are taken as written, with no scaling, unlike the geometry and position
                // readers. Each read passes a typed default of 0 or 0.0d.
                JointId = ReadAttributeValue(reader, "jointId", 0);
                ServoLag = ReadAttributeValue(reader, "servoLag", 0.0d);
                ServoDelay = ReadAttributeValue(reader, "servoDelay", 0);
                CalPosition = ReadAttributeValue(reader, "calPosition", 0.0d);
                MaxSpeedManualMode = ReadAttributeValue(reader, "maxSpeedManualMode", 0.0d);

                // Subtree reading must come after the attribute reads, because ReadSubtree begins
                // on this element and each Read moves away from it.
                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        // Unlike ExternalAxis and StopFunction, there is no first-wins check, so a
                        // repeated child replaces the earlier one. Parts with no matching element
                        // stay null, and unknown elements are ignored.
                        switch (subReader.Name)
                        {
                            case "Transmission":
                                Transmission = new Transmission(subReader);
                                break;
                            case "MeasurementChannel":
                                MeasurementChannel = new MeasurementChannel(subReader);
                                break;
                            case "BrakeRampSupervision":
                                BrakeRampSupervision = new BrakeRampSupervision(subReader);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions from any attribute or nested part go to
                // ExceptionHelp.ReThrowException with the name Joint.
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Joint", exception);
            }
        }
    }
}
