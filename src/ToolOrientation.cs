/*
 * Reads a tool orientation quaternion from the q1 to q4 attributes of the current element and
 * stores the values as read.
 */
using System;
using System.Xml;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Safety
{
    public class ToolOrientation : XmlAttributeReader
    {
        private Quaternion _orientation;

        public Quaternion Orientation
        {
            get
            {
                return _orientation;
            }
        }

        public ToolOrientation(XmlReader reader)
        {
            try
            {
                _orientation = new Quaternion();
                // Components are stored unscaled and are not normalized here. Pose reads its
                // quaternion the same way.
                _orientation.Q1 = ReadAttributeValue(reader, "q1", 0.0d);
                _orientation.Q2 = ReadAttributeValue(reader, "q2", 0.0d);
                _orientation.Q3 = ReadAttributeValue(reader, "q3", 0.0d);
                _orientation.Q4 = ReadAttributeValue(reader, "q4", 0.0d);
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "ToolOrientation", exception);
            }
        }
    }
}
