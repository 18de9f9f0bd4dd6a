namespace DRAVEVIO.Robotics.Safety
{
    /// <summary>
    /// Common type of the sphere, capsule and lozenge geometries. Callers test for the concrete
    /// class to reach its values.
    /// </summary>
    public interface IGeometry
    {
    }
}
