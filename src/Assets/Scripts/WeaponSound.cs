/// <summary>
/// Two weapon sound kinds, valued 0 and 1 in declared order.
/// </summary>
public enum WeaponSound
{
    Standart,
    LightSaber
}
