/*
 * Reads a point into a Vector from X, Y and Z attributes, passing a 0.0d default with each read.
 */
using System;
using System.Xml;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Safety
{
    public class SpeedSupervisionPoint : XmlAttributeReader
    {
        private Vector _point;

        public Vector Point
        {
            get
            {
                return _point;
            }
        }

        public SpeedSupervisionPoint(XmlReader reader)
        {
            try
            {
                _point = new Vector();
                // Attribute names are upper case and values are not multiplied by 1000, unlike
                // Position.
                _point.X = ReadAttributeValue(reader, "X", 0.0d);
                _point.Y = ReadAttributeValue(reader, "Y", 0.0d);
                _point.Z = ReadAttributeValue(reader, "Z", 0.0d);
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "SpeedSupervisionPoint", exception);
            }
        }
    }
}
