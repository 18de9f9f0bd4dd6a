/*
 * Reads a frame, made of a translation and a quaternion rotation, from the Translation and
 * Quaternion elements under a pose element. Robot and ExternalAxis use it for base frames, and
 * GeometryLozenge uses it for its placement. ToString prints the translation and the rotation
 * joined by a comma.
 */
using System;
using System.Globalization;
using System.Xml;
using DRAVEVIO.Robotics.Math;

namespace DRAVEVIO.Robotics.Safety
{
    public class Pose : XmlAttributeReader
    {
        private readonly Frame _frame;

        public Frame Frame
        {
            get
            {
                return _frame;
            }
        }

        public Pose()
        {
            _frame = Frame.Empty;
        }

        /// <summary>
        /// Calls the parameterless constructor first so the frame starts from Frame.Empty. Any part
        /// missing from the XML keeps that starting value.
        /// </summary>
        public Pose(XmlReader reader) : this()
        {
            try
            {
                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        switch (subReader.Name)
                        {
                            case "Translation":
                                // Translation is multiplied by 1000, as in Position: x="0.5" gives
                                // X 500.
                                _frame.Trans.X = ReadAttributeValue(reader, "x", 0.0d) * 1000.0d;
                                _frame.Trans.Y = ReadAttributeValue(reader, "y", 0.0d) * 1000.0d;
                                _frame.Trans.Z = ReadAttributeValue(reader, "z", 0.0d) * 1000.0d;
                                break;
                            case "Quaternion":
                                // Quaternion components are stored as read, without scaling.
                                _frame.Rot.Q1 = ReadAttributeValue(reader, "q1", 0.0d);
                                _frame.Rot.Q2 = ReadAttributeValue(reader, "q2", 0.0d);
                                _frame.Rot.Q3 = ReadAttributeValue(reader, "q3", 0.0d);
                                _frame.Rot.Q4 = ReadAttributeValue(reader, "q4", 0.0d);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "Pose", exception);
            }
        }

        public override string ToString()
        {
            // Output is the Trans text, a comma and a space, then the Rot text.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", this.Frame.Trans.ToString(), this.Frame.Rot.ToString());
        }
    }
}
