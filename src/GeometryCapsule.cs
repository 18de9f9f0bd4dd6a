/*
 * Reads a capsule shape from XML: a radius and a name from the element's attributes, plus Start
 * and End points from its descendant elements. Radius is multiplied by 1000 and Position scales
 * its coordinates the same way, so all three values share one scale.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class GeometryCapsule : XmlAttributeReader, IGeometry
    {
        private double _radius;
        private string _name;
        // Start and end points of line being capsulized
        private Position _start = new Position();
        /// <summary>
        /// Both points start at the origin, so a missing Start or End child leaves that end at (0,
        /// 0, 0) rather than null.
        /// </summary>
        private Position _end = new Position();

        public Position Start
        {
            get
            {
                return _start;
            }
        }

        public Position End
        {
            get
            {
                return _end;
            }
        }

        public GeometryCapsule(XmlReader reader)
        {
            try
            {
                // Example: radius="0.05" gives Radius 50.
                Radius = ReadAttributeValue(reader, "radius", 0.0d) * 1000.0d;
                Name = ReadAttributeValue(reader, "name");

                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        // There is no first-wins check here, so a second Start or End replaces the
                        // earlier one.
                        switch (subReader.Name)
                        {
                            case "Start":
                                _start = new Position(subReader);
                                break;
                            case "End":
                                _end = new Position(subReader);
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "GeometryCapsule", exception);
            }
        }

        public double Radius
        {
            get
            {
                return _radius;
            }

            set
            {
                _radius = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }
    }
}
