/// <summary>
/// Lists sound effects by name; each member's implicit value follows declaration order from zero.
/// </summary>
public enum soundsList
{
    footsteps,
    jump,
    jumpLand,
    starCollection,
    cratePush,
    pressurePlate,
    shuffleStart,
    starsEffect,
    buttonClick,
    levelCleared,
    shuffleEnd,
    pressurePlateReverse

}
