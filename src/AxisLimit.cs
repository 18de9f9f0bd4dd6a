/*
 * Holds one joint's allowed range as a lower and an upper value plus an inside flag. It can be
 * built from explicit numbers, from zeros, or from the attributes of the XML element the reader is
 * on. ExternalAxis and Robot build these from controller configuration, always with AllowInside
 * false.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class AxisLimit : XmlAttributeReader
    {
        private int _jointId;
        private double _upperLimit;
        private double _lowerLimit;
        private bool _allowInside;

        public int JointId
        {
            get
            {
                return _jointId;
            }
            set
            {
                _jointId = value;
            }
        }
        public double UpperLimit
        {
            get
            {
                return _upperLimit;
            }
            set
            {
                _upperLimit = value;
            }
        }
        public double LowerLimit
        {
            get
            {
                return _lowerLimit;
            }
            set
            {
                _lowerLimit = value;
            }
        }
        public bool AllowInside
        {
            get
            {
                return _allowInside;
            }
            set
            {
                _allowInside = value;
            }
        }

        /// <summary>
        /// Arguments run lower then upper, which is the reverse of the order the XML constructor
        /// reads them in.
        /// </summary>
        public AxisLimit(int jointId, double lowerLimit, double upperLimit, bool allowInside)
        {
            JointId = jointId;
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
            AllowInside = allowInside;
        }

        public AxisLimit()
        {
            JointId = 0;
            UpperLimit = 0.0d;
            LowerLimit = 0.0d;
            AllowInside = false;
        }

        /// <summary>
        /// Reads only attributes of the current element, passing a typed default (0, 0.0d, false)
        /// with each read. Any exception is handed to ExceptionHelp.ReThrowException with the name
        /// AxisLimit.
        /// </summary>
        public AxisLimit(XmlReader reader)
        {
            try
            {
                JointId = ReadAttributeValue(reader, "jointId", 0);
                UpperLimit = ReadAttributeValue(reader, "upperLimit", 0.0d);
                LowerLimit = ReadAttributeValue(reader, "lowerLimit", 0.0d);
                AllowInside = ReadAttributeValue(reader, "allowInside", false);
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "AxisLimit", exception);
            }
        }

        /// <summary>
        /// Shared instance built by the parameterless constructor, so its id and limits are zero
        /// and AllowInside is false.
        /// </summary>
        public static readonly AxisLimit Empty = new AxisLimit();
    }
}
