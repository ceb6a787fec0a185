/// <summary>
/// Valued 0 to 4; GameControler_Script clamps the device score to that range and casts it. The
/// settings' quality buttons 1, 2 and 3 are Low, Medium and Good.
/// </summary>
public enum Quality
{
    VeryLow,
    Low,
    Medium,
    Good,
    VeryGood
}
