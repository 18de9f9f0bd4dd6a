/*
 * Checks the element readers on their own, each built straight from an XmlReader without a whole
 * configuration file: geometry type mapping and the reading of positions, poses, axis limits and
 * speed supervision points. At puts a reader on the root element, and each constructor reads from
 * there.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using DRAVEVIO.Robotics.Safety;
using Xunit;

namespace DRAVEVIO.Robotics.Safety.Tests
{
    /// <summary>
    /// The element readers used on their own, on an XmlReader at their element.
    /// </summary>
    public class ReaderTests
    {
        private static XmlReader At(string xml)
        {
            XmlReader reader = XmlReader.Create(new StringReader(xml));
            // MoveToContent skips any declaration and whitespace so the reader stands on the
            // element the constructor expects.
            reader.MoveToContent();
            return reader;
        }

        [Theory]
        [InlineData("Sphere", GeometryType.Sphere)]
        [InlineData("Capsule", GeometryType.Capsule)]
        [InlineData("Lozenge", GeometryType.Lozenge)]
        [InlineData("sphere", GeometryType.Unknown)]
        public void MapsTheGeometryTypeExactly(string text, GeometryType type)
        {
            Assert.Equal(type, Geometry.MapGeometryType(text));
        }

        [Fact]
        public void TakesTheGeometryTypeFromXsType()
        {
            // The xs prefix is bound to an arbitrary namespace here, and xs:type still wins over
            // the plain type attribute.
            Assert.Equal(GeometryType.Lozenge, Geometry.GetGeometryType(At("<G xmlns:xs='urn:x' xs:type='Lozenge' type='Sphere'/>")));
        }

        [Fact]
        public void ReadsElementsAndWritesTheSameTextOnEveryMachine()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so passing here shows that parsing and text use
            // the invariant culture; finally restores the culture for the tests that follow.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Position position = new Position(At("<TCP x='1.2' z='-0.0055'/>"));
                Assert.Equal("[1200.00, 0.00, -5.50]", position.ToString());
                Assert.Equal(-5.5, position.ToVector().Z);
                Pose pose = new Pose(At("<Pose><Translation x='0.25' y='1.5'/><Quaternion q1='0.5' q4='-0.5'/></Pose>"));
                Assert.Equal("[250, 1500, 0], [0.5, 0, 0, -0.5]", pose.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            AxisLimit limit = new AxisLimit(At("<AxisLimit jointId='2' upperLimit='1.5' lowerLimit='-0.5' allowInside='true'/>"));
            Assert.Equal(new object[] { 2, -0.5, 1.5, true }, new object[] { limit.JointId, limit.LowerLimit, limit.UpperLimit, limit.AllowInside });
            // This reader takes uppercase X, Y and Z, ignores the lowercase x, and does not scale.
            SpeedSupervisionPoint point = new SpeedSupervisionPoint(At("<SpeedSupervisionPoint X='0.1' Y='0.2' Z='0.3' x='9'/>"));
            Assert.Equal(new[] { 0.1, 0.2, 0.3 }, new[] { point.Point.X, point.Point.Y, point.Point.Z });
        }
    }
}
