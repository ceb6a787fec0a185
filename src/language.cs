/// <summary>
/// Saved as an int and cast to index Localization_Script's suffix array, the language buttons and
/// the settings flags, so the order must match theirs. Add new languages at the end.
/// </summary>
public enum language
{
    English,
    French,
    German,
    Spanish,
    Chinese,
    Japanese,
    Korean,
    Arabic
}
