/*
 * Maps a geometry element's xs:type attribute to a GeometryType, so callers such as Robot can
 * choose which geometry class to build.
 */
using System.Xml;

namespace DRAVEVIO.Robotics.Safety
{
    public static class Geometry
    {
        public static GeometryType MapGeometryType(string value)
        {
            GeometryType geometryType = GeometryType.Unknown;
            // The match is exact and case-sensitive, so "sphere" or a null value falls through to
            // Unknown.
            switch (value)
            {
                case "Sphere":
                    geometryType = GeometryType.Sphere;
                    break;
                case "Capsule":
                    geometryType = GeometryType.Capsule;
                    break;
                case "Lozenge":
                    geometryType = GeometryType.Lozenge;
                    break;
                default:
                    break;
            }
            return geometryType;
        }

        public static GeometryType GetGeometryType(XmlReader reader)
        {
            // GetAttribute looks the attribute up by the literal name "xs:type" and gives null
            // when it is absent, which maps to Unknown.
            string typeName = reader.GetAttribute("xs:type");
            return MapGeometryType(typeName);
        }
    }
}
