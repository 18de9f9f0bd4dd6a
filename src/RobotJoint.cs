/*
 * Holds a robot joint's id and calibration position, read from XML attributes. Robot builds one
 * for each Joint element.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class RobotJoint : XmlAttributeReader
    {
        private int _jointId;
        private double _calPosition;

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

        public RobotJoint(XmlReader reader)
        {
            try
            {
                // The attribute is "id", not "jointId" as in Joint and AxisLimit. Values are not
                // scaled.
                JointId = ReadAttributeValue(reader, "id", 0);
                CalPosition = ReadAttributeValue(reader, "calPosition", 0.0d);
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "RobotJoint", exception);
            }
        }
    }
}
