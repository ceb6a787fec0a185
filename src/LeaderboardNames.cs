/// <summary>
/// Cast to index AchCommon_Script's leaderboardIDList, so the order must match that list.
/// </summary>
public enum LeaderboardNames
{
    levelscompleted,
    starscollected,
    imagescollected
}
