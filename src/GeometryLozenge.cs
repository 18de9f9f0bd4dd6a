/*
 * Reads a lozenge shape from XML: radius, width and height attributes, each multiplied by 1000, a
 * name, and the first Pose found under the element. Unlike Center in the sphere and Start and End
 * in the capsule, the pose has no default and stays null when there is no Pose child.
 */
using System;
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public class GeometryLozenge : XmlAttributeReader, IGeometry
    {
        private Pose _pose;
        private double _width;
        private double _height;
        private double _radius;
        private string _name;

        public double Width
        {
            get
            {
                return _width;
            }
            private set
            {
                _width = value;
            }
        }

        public double Height
        {
            get
            {
                return _height;
            }

            private set
            {
                _height = value;
            }
        }

        /// <summary>
        /// Read-only to callers and set only by the constructor's subtree loop.
        /// </summary>
        public Pose Pose
        {
            get
            {
                return _pose;
            }
        }

        public GeometryLozenge(XmlReader reader)
        {
            try
            {
                // Attributes are read before ReadSubtree, while the reader is still on this
                // element. Example: width="0.4" gives Width 400.
                Radius = ReadAttributeValue(reader, "radius", 0.0d) * 1000.0d;
                Name = ReadAttributeValue(reader, "name");
                Width = ReadAttributeValue(reader, "width", 0.0d) * 1000.0d;
                Height = ReadAttributeValue(reader, "height", 0.0d) * 1000.0d;

                XmlReader subReader = reader.ReadSubtree();
                while (subReader.Read())
                {
                    if (subReader.NodeType == XmlNodeType.Element)
                    {
                        switch (subReader.Name)
                        {
                            case "Pose":
                                // The first Pose wins and later ones are ignored.
                                if (_pose == null)
                                {
                                    _pose = new Pose(subReader);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DRAVEVIO.Robotics.Dcl.ExceptionHelp.ReThrowException(this, "GeometryLozenge", exception);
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
