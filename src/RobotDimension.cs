using System;

namespace DRAVEVIO.Robotics.Safety
{
    /// <summary>
    /// The robot type read from the controller configuration (MOC ROBOT use_robot_type).
    /// </summary>
    public class RobotDimension
    {
        private readonly string _robotType;

        public string RobotType
        {
            get
            {
                return _robotType;
            }
        }

        /// <summary>
        /// An empty type means that the configuration has none, so it is refused.
        /// </summary>
        public RobotDimension(string robotType)
        {
            if (string.IsNullOrEmpty(robotType))
            {
                throw new ArgumentException("Robot type not found", "robotType");
            }
            _robotType = robotType;
        }
    }
}
