/// <summary>
/// Nine aspect ratios valued 0 to 8, from the widest (16:9) to square.
/// </summary>
public enum DeviceAspectRatio
{
    ratio_16x9      =   0,
    ratio_71x40     =   1,
    ratio_17x10     =   2,
    ratio_5x3       =   3,
    ratio_16x10     =   4,
    ratio_3x2       =   5,
    ratio_4x3       =   6,
    ratio_5x4       =   7,
    ratio_1x1       =   8
}
