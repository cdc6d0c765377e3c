/// <summary>
/// Five coin packs, 0 to 4; BillingService indexes its SKU array by this order.
/// </summary>
public enum CoinPack
{
    Smallest,
    Small,
    Medium,
    Big,
    Large
}
