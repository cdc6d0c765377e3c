/*
 * Links store items to Google Play billing. Activate connects with the product list; on success it
 * reads the no-ads price, then owned products unlock their heroes and set the no-ads flag. Each
 * purchase goes through GoogleBilling with a callback that rewards the player on success or shows
 * an informer with the failure message. Coin packs are looked up by CoinPack's order.
 */
using System.Collections.Generic;
using UnityEngine;

public class BillingService : MonoBehaviour
{
    public string noAds_price_string;
    public int noAdsRewardCoins = 10;

    const string SKU_WWII = "hero_wwii";
    const string SKU_PRISON = "hero_prison";
    const string SKU_ZOMBIES = "hero_zombies";
    const string SKU_SWAT = "hero_swat";
    const string SKU_NO_ADS = "no_ads";
    /// <summary>
    /// Indexed by CoinPack, Smallest 0 to Large 4, so the enum and this array must keep the same
    /// order and length.
    /// </summary>
    static readonly string[] SKU_COIN_PACKS = { "coins_smallest", "coins_small", "coins_medium", "coins_big", "coins_large" };

    // products as listed in the store console, with their prices
    public Dictionary<string, string> products = new Dictionary<string, string>
    {
        { SKU_WWII, "$0.99" }, { SKU_PRISON, "$0.99" }, { SKU_ZOMBIES, "$0.99" }, { SKU_SWAT, "$0.99" }, { SKU_NO_ADS, "$1.99" },
        { "coins_smallest", "$0.99" }, { "coins_small", "$3.99" }, { "coins_medium", "$7.99" }, { "coins_big", "$14.99" }, { "coins_large", "$19.99" }
    };

    void Start()
    {
        Collector.BillingComponent = this;
    }

    public void Activate()
    {
        // Everything after connecting waits for the callback, so owned products are never read
        // after a failed setup.
        GoogleBilling.Connect(products, Callback_Billing_Setup);
    }

    void Callback_Billing_Setup(bool success)
    {
        if (success)
        {
            noAds_price_string = GoogleBilling.PriceOf(SKU_NO_ADS);
            Read_Owned_Products();
        }
    }

    void Read_Owned_Products()
    {
        // Reads the store items through GameComponent, so the game component must already be
        // registered in Collector.
        Unlock_If_Owned(SKU_WWII, Collector.GameComponent.StoreComponent.Nazi_item);
        Unlock_If_Owned(SKU_PRISON, Collector.GameComponent.StoreComponent.Prison_item);
        Unlock_If_Owned(SKU_ZOMBIES, Collector.GameComponent.StoreComponent.Zombie_item);
        Unlock_If_Owned(SKU_SWAT, Collector.GameComponent.StoreComponent.Swat_item);

        if (GoogleBilling.IsOwned(SKU_NO_ADS))
        {
            Collector.GameComponent.gameData.isAdsPurchased = true;
        }
    }

    void Unlock_If_Owned(string sku, StoreItem item)
    {
        // The isLocked check keeps an owned hero from being unlocked again on each restore.
        if (GoogleBilling.IsOwned(sku) && item.isLocked)
        {
            item.Unlock();
        }
    }

    public void Restore_Purchases()
    {
        // Re-reads ownership first, then calls GameData_SaveGameData so restored unlocks and the
        // no-ads flag are written out.
        Read_Owned_Products();
        Collector.GameComponent.GameData_SaveGameData();
    }

    public void Purchase_WWII()
    {
        Purchase_Hero(SKU_WWII, Collector.GameComponent.StoreComponent.Nazi_item);
    }

    public void Purchase_Prison()
    {
        Purchase_Hero(SKU_PRISON, Collector.GameComponent.StoreComponent.Prison_item);
    }

    public void Purchase_Zombies()
    {
        Purchase_Hero(SKU_ZOMBIES, Collector.GameComponent.StoreComponent.Zombie_item);
    }

    public void Purchase_SWAT()
    {
        Purchase_Hero(SKU_SWAT, Collector.GameComponent.StoreComponent.Swat_item);
    }

    void Purchase_Hero(string sku, StoreItem item)
    {
        GoogleBilling.Purchase(sku, delegate (BillingResult result)
        {
            if (result.IsSuccess)
            {
                item.Purchasing(true);
            }
            else
            {
                Callback_Purchase_Failed(result);
            }
        });
    }

    // coin store kits (CoinPack as int, as a Unity button event passes it)
    public void Purchase_CoinPack(int pack)
    {
        // pack indexes the array directly, so a value outside 0 to 4 throws
        // IndexOutOfRangeException before any request is made; the callback casts it back to
        // CoinPack for the reward.
        GoogleBilling.Purchase(SKU_COIN_PACKS[pack], delegate (BillingResult result)
        {
            if (result.IsSuccess)
            {
                Collector.GameComponent.StoreComponent.Reward_Purchased_Coins((CoinPack)pack);
            }
            else
            {
                Callback_Purchase_Failed(result);
            }
        });
    }

    public void Consume_CoinPack(CoinPack pack)
    {
        // Consuming lets Google Play sell the same pack again; the SKU is found by the same
        // CoinPack index.
        GoogleBilling.Consume(SKU_COIN_PACKS[(int)pack]);
    }

    // the no-ads offer
    public void Purchase_NoAds()
    {
        GoogleBilling.Purchase(SKU_NO_ADS, delegate (BillingResult result)
        {
            if (result.IsSuccess)
            {
                // The flag is set first, then the popup closes. The coin reward runs as a
                // coroutine started on the game component, not on this one.
                Collector.GameComponent.gameData.isAdsPurchased = true;
                Collector.GameplayComponent.Hide_NoAds_Popup_Dialog();
                Collector.GameComponent.StartCoroutine(Collector.GameComponent.Reward_NoAds_Coins_Coroutine(noAdsRewardCoins));
            }
            else
            {
                Callback_Purchase_Failed(result);
            }
        });
    }

    void Callback_Purchase_Failed(BillingResult result)
    {
        Collector.InfoServiceComponent.Create_Informer("Purchase failed: " + result.message, true);
    }
}
