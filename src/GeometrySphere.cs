/*
 * Reads a sphere shape from XML: the radius (multiplied by 1000) and name from the attributes, and
 * a Center point from a Center descendant element, whose coordinates Position also multiplies by
 * 1000.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class GeometrySphere : XmlAttributeReader, IGeometry
    {
        private double _radius;
        private string _name;

        // Center of sphere in tool0 coordinates, default (0.0, 0.0, 0.0)
        private Position _center = new Position();
        public Position Center
        {
            get
            {
                return _center;
            }
        }

        public GeometrySphere(XmlReader reader)
        {
            try
            {
                // Example: radius="0.1" gives Radius 100.
                Radius = ReadAttributeValue(reader, "radius", 0.0d) * 1000.0d;
                Name = ReadAttributeValue(reader, "name");

                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        // A later Center replaces an earlier one. Without any Center, the origin
                        // set on the field stays.
                        switch (subReader.Name)
                        {
                            case "Center":
                                _center = new Position(subReader);
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "GeometrySphere", exception);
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
