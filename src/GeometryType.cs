namespace DRAVEVIO.Robotics.Safety
{
    /// <summary>
    /// Shape of a tool or upper arm geometry, as named by the xs:type attribute.
    /// </summary>
    public enum GeometryType
    {
        Unknown,
        Sphere,
        Capsule,
        Lozenge
    }
}
