using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    static Store Store => Collector.StoreComponent;

    [Fact]
    public void Start_up_fades_the_splash_signs_in_and_opens_the_store_with_the_first_launch_coins()
    {
        using (Session s = new Session())
        {
            s.Do("wait 2");
            Assert.True(Collector.GameServiceComponent.Is_Authentificated());
            Assert.True(Collector.StoreComponent == null);
            s.Do("wait 2.5");
            Assert.True(Collector.StoreComponent.gameObject.activeInHierarchy);
            Assert.Null(EngineHost.FindAnyByName("Title"));
            s.Do("wait 2");
            Assert.True(s.Shown("Creating GameData"));
            Assert.Equal(750, Session.Data.coins);
            Assert.True(s.Shown("coinsAmount: +750@"));
            Assert.True(File.Exists(Path.Combine(s.DataDir, "f_00916s.dat")));
        }
    }

    [Fact]
    public void Swiping_selects_the_next_hero_and_a_locked_hero_shows_its_price()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "swipe 1000 500 700 500", "wait 1");
            Assert.Equal("Nazi", Store.selectedItem.name);
            Assert.True(Store.selectedItem.isLocked);
            Assert.True(EngineHost.FindAnyByName("Nazi").transform.Find("coinsBuy").gameObject.activeInHierarchy);
            Assert.True(s.Shown("coinsPrice: 500"));
            s.Do("swipe 700 500 1000 500", "wait 1");
            Assert.Equal("Bridge", Store.selectedItem.name);
        }
    }

    [Fact]
    public void Buying_a_hero_with_coins_spends_them_unlocks_and_saves_and_too_few_coins_opens_the_coin_store()
    {
        using (Session s = new Session())
        {
            s.Do("wait 7", "swipe 1000 500 700 500", "wait 1", "tap coinsBuy", "tap accept", "wait 2");
            Assert.False(Store.Nazi_item.isLocked);
            Assert.Equal(250, Session.Data.coins);
            Assert.True(Session.Data.purchasingItem[1]);

            s.Do("swipe 1000 500 700 500", "wait 1", "tap coinsBuy", "wait 0.2");
            Assert.Equal("Prison", Store.selectedItem.name);
            Assert.True(Store.Prison_item.isLocked);
            s.Do("wait 1");
            Assert.True(Store.coinStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal(250, Session.Data.coins);
        }
    }
}
