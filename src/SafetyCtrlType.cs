namespace DRAVEVIO.Robotics.Safety
{
    /// <summary>
    /// Safety controller option installed on the controller.
    /// </summary>
    public enum SafetyCtrlType
    {
        None,
        Basic,
        Pro
    }
}
