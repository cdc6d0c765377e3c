/// <summary>
/// Four fighting styles, valued 0 to 3 in declared order.
/// </summary>
public enum FightMode
{
    KungFu,
    KungFuAdvanced,
    Sword,
    Stick
}
