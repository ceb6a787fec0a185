/// <summary>
/// GooglePlayStore is the first value, so an unset build type means the Google Play build.
/// </summary>
public enum androidBuildType
{
    GooglePlayStore,
    Amazon,
    Samsung,
    MAC
}
