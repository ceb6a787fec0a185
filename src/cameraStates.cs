/// <summary>
/// Compared with the int Camera_Script.cameraState, so the states are int constants.
/// </summary>
public static class cameraStates
{
    /// <summary>
    /// The camera is zoomed in and the characters play (Spikes_Script's CAMERAZOOMEDIN).
    /// </summary>
    public const int levelStartTutScaleWait = 10;
}
