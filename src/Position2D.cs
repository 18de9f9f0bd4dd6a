namespace DRAVEVIO.Robotics.Safety
{
    /// <summary>
    /// Two-component point, such as a corner of a safe zone polygon.
    /// </summary>
    public class Position2D
    {
        private double _x;
        private double _y;

        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }

        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        public Position2D()
        {
            X = 0.0d;
            Y = 0.0d;
        }
    }
}
