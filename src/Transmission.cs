/*
 * Holds a transmission's transmJoint value and rotatingMove flag, read from attributes. Joint
 * builds it from a Transmission element, and Dispose has nothing to release.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class Transmission : XmlAttributeReader, IDisposable
    {
        private double _transmJoint;
        private bool _rotatingMove;

        public double TransmJoint
        {
            get
            {
                return _transmJoint;
            }

            private set
            {
                _transmJoint = value;
            }
        }

        public bool RotatingMove
        {
            get
            {
                return _rotatingMove;
            }

            private set
            {
                _rotatingMove = value;
            }
        }

        public Transmission(XmlReader reader)
        {
            try
            {
                // Passes defaults of 0.0d and false, and stores the number without scaling.
                TransmJoint = ReadAttributeValue(reader, "transmJoint", 0.0d);
                RotatingMove = ReadAttributeValue(reader, "rotatingMove", false);
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Transmission", exception);
            }
        }

        public void Dispose()
        {
        }
    }
}
