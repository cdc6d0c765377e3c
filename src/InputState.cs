/// <summary>
/// Six input states; the GameState names sit one value higher here.
/// </summary>
public enum InputState
{
    None,
    Store,
    Gameplay,
    Rebriefing,
    Pause,
    NoAdsDialog
}
