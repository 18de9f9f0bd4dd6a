// Stand-in for the maker's math types (DRAVEVIO.Robotics.Math): a vector, a quaternion and a
// frame built from both, with settable parts and text in the invariant culture.
using System.Globalization;

namespace DRAVEVIO.Robotics.Math
{
    public class Vector
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Vector()
        {
        }

        public Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}, {1}, {2}]", X, Y, Z);
        }
    }

    public class Quaternion
    {
        public double Q1 { get; set; }
        public double Q2 { get; set; }
        public double Q3 { get; set; }
        public double Q4 { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}, {1}, {2}, {3}]", Q1, Q2, Q3, Q4);
        }
    }

    public class Frame
    {
        private readonly Vector _trans = new Vector();
        private readonly Quaternion _rot = new Quaternion();

        public Vector Trans
        {
            get
            {
                return _trans;
            }
        }

        public Quaternion Rot
        {
            get
            {
                return _rot;
            }
        }

        /// <summary>
        /// A new all-zero frame on each call, since callers change the frame they get.
        /// </summary>
        public static Frame Empty
        {
            get
            {
                return new Frame();
            }
        }
    }
}
