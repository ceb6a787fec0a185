/// <summary>
/// Each value indexes MenuSelect_Script.menuList and sets the menu's height, so the order must match
/// menuList. MainScreen is 0, the screen the credits keep shown underneath.
/// </summary>
public enum Screens
{
    MainScreen,
    ZoneSelectScreen,
    levelSelectScreen,
    JigsawScreen,
    HelpScreen,
    CreditScreen
}
