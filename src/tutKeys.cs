/// <summary>
/// Defines keys prefixed Boy, Girl or Morgan; seven Morgan keys reappear with a MAC suffix as
/// separate members. Values are implicit and follow declaration order, so inserting or reordering a
/// member shifts every later value.
/// </summary>
public enum tutKeys
{
    BoyWhatHappened,
    BoyWhereIsAbi,
    GirlOverHere,
    GirlThatGate,
    GirlBenNeededForGate,
    BoyCantGotoGate,
    BoyYayBothInGate,

    MorganUsingControls,
    MorganCharSwitchButton,
    MorganCollectStar,
    MorganGotoGate,
    MorganCharSwitchButtonAgain,
    
    MorganShuffleButton,
    MorganSlideBox,
    MorganMatchCompleteSides,

    MorganTapHiddenImage,

    MorganGateLevelComplete,

    MorganNowGateLevelComplete,

    MorganUsingControlsMAC,
    MorganCharSwitchButtonMAC,
    MorganCharSwitchButtonAgainMAC,
    MorganShuffleButtonMAC,
    MorganSlideBoxMAC,
    MorganMatchCompleteSidesMAC,
    MorganTapHiddenImageMAC,
   
}
