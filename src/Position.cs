/*
 * Holds a point as X, Y and Z, built from numbers, from another Position, or from the x, y and z
 * attributes of an XML element. Only the XML path multiplies by 1000, while the numeric and copy
 * constructors keep values as given.
 */
using System;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Safety
{
    public class Position : XmlAttributeReader
    {
        private double _x;
        private double _y;
        private double _z;

        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                this._x = value;
            }
        }

        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                this._y = value;
            }
        }

        public double Z
        {
            get
            {
                return _z;
            }
            set
            {
                this._z = value;
            }
        }

        public Position()
        {
            X = 0.0d;
            Y = 0.0d;
            Z = 0.0d;
        }

        public Position(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// Copies the three values, so later changes to p do not affect this point. p must not be
        /// null.
        /// </summary>
        public Position(Position p)
        {
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }

        public Position(XmlReader reader)
        {
            try
            {
                // Example: x="0.25" gives X 250.
                X = ReadAttributeValue(reader, "x", 0.0d) * 1000.0d;
                Y = ReadAttributeValue(reader, "y", 0.0d) * 1000.0d;
                Z = ReadAttributeValue(reader, "z", 0.0d) * 1000.0d;
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Position", exception);
            }
        }

        public override string ToString()
        {
            // Invariant culture with two decimals, so (250, 0, 12.5) prints "[250.00, 0.00,
            // 12.50]".
            return string.Format(CultureInfo.InvariantCulture, "[{0:F2}, {1:F2}, {2:F2}]", X, Y, Z);
        }

        public Vector ToVector()
        {
            // The values pass through unchanged.
            return new Vector(X, Y, Z);
        }
    }
}
