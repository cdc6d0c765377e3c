/*
 * End-to-end tests that drive a Session with scripted text commands such as waits, swipes, taps
 * and key presses. After each step they check the store through Collector, the saved Session.Data,
 * the text the session has shown, and the request log of GoogleBilling. Each test opens its own
 * Session in a using block and asserts between steps, so later steps depend on the state that
 * earlier steps left behind. The three classes cover start-up and coin purchases of heroes, money
 * purchases and restoring, and the weapon store, the coin store and the press rules of the 3D
 * buttons.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests
{
    /// <summary>
    /// Read anew on every access, not cached, because the store component is null until start-up
    /// finishes.
    /// </summary>
    static Store Store => Collector.StoreComponent;

    [Fact]
    public void Start_up_fades_the_splash_signs_in_and_opens_the_store_with_the_first_launch_coins()
    {
        using (Session s = new Session())
        {
            // The waits bracket start-up. After 2 seconds the game service is signed in but no
            // store exists. By 4.5 seconds the store is active and no Title object remains. By 6.5
            // seconds the first-launch data holding 750 coins has been created and a save file
            // written to the data directory.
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
            // A right-to-left swipe from x 1000 to 700 moves the selection one hero forward, to
            // the locked Nazi. The opposite swipe moves it back to Bridge.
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
            // Starting from the 750 first-launch coins, buying the 500-coin hero leaves 750 - 500
            // = 250 and sets slot 1 of purchasingItem.
            s.Do("wait 7", "swipe 1000 500 700 500", "wait 1", "tap coinsBuy", "tap accept", "wait 2");
            Assert.False(Store.Nazi_item.isLocked);
            Assert.Equal(250, Session.Data.coins);
            Assert.True(Session.Data.purchasingItem[1]);

            // With only 250 coins, the next hero stays locked after the buy tap. A second later
            // the coin store has opened instead, and no coins were spent.
            s.Do("swipe 1000 500 700 500", "wait 1", "tap coinsBuy", "wait 0.2");
            Assert.Equal("Prison", Store.selectedItem.name);
            Assert.True(Store.Prison_item.isLocked);
            s.Do("wait 1");
            Assert.True(Store.coinStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal(250, Session.Data.coins);
        }
    }
}

public class PurchaseTests
{
    static Store Store => Collector.StoreComponent;

    [Fact]
    public void Buying_a_hero_for_money_fails_unpaid_and_unlocks_when_billing_answers_paid()
    {
        using (Session s = new Session())
        {
            // While billing does not answer paid, the hero_wwii request is logged but declined,
            // the decline text is shown and the hero stays locked.
            s.Do("wait 7", "swipe 1000 500 700 500", "wait 1", "tap cashBuy", "wait 0.1");
            Assert.Contains("purchase:hero_wwii", GoogleBilling.Requests);
            Assert.True(s.Shown("informerText: Purchase failed: Payment declined"));
            Assert.True(Store.Nazi_item.isLocked);

            // Once billing answers paid, the same tap unlocks the hero and sets its slot, while
            // coins stay at 750 because money paid for it.
            GoogleBilling.AnswerPaid(true);
            s.Do("tap cashBuy", "wait 2");
            Assert.False(Store.Nazi_item.isLocked);
            Assert.True(Session.Data.purchasingItem[1]);
            Assert.Equal(750, Session.Data.coins);
        }
    }

    [Fact]
    public void Restoring_purchases_unlocks_the_owned_heroes_from_the_button_and_the_secret_code()
    {
        using (Session s = new Session())
        {
            s.Do("wait 7");
            // Products bought straight through GoogleBilling leave the hero locked until a restore
            // maps each owned product to its unlock: hero_prison to slot 2 and no_ads to
            // isAdsPurchased.
            GoogleBilling.AnswerPaid(true);
            GoogleBilling.Purchase("hero_prison", delegate { });
            GoogleBilling.Purchase("no_ads", delegate { });
            Assert.True(Store.Prison_item.isLocked);
            s.Do("tap restore");
            Assert.False(Store.Prison_item.isLocked);
            Assert.True(Session.Data.purchasingItem[2]);
            Assert.True(Session.Data.isAdsPurchased);

            GoogleBilling.Purchase("hero_swat", delegate { });
            // Eight taps on A also start a restore, which shows the restoring text and picks up
            // the newly bought hero_swat.
            for (int i = 0; i < 8; i++) s.Do("tap A");
            Assert.True(s.Shown("informerText: Restoring Purchases"));
            Assert.False(Store.Swat_item.isLocked);
        }
    }
}

public class WeaponAndCoinStoreTests
{
    static Store Store => Collector.StoreComponent;

    [Fact]
    public void Weapon_store_opens_at_the_kit_moves_with_keys_and_swipes_and_equips_the_weapon()
    {
        using (Session s = new Session())
        {
            // On a fresh save the weapon store opens on the kungfu item.
            s.Do("wait 7", "tap weapons", "wait 0.5");
            Assert.True(Store.weaponStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal("kungfu", Store.WeaponSlidingStoreComponent.currentItem.name);
            // Three D presses, one A press and the long leftward swipe together end on board.
            // Equipping it stores kit number 3 and closes the store.
            s.Do("key D", "key D", "key D", "key A", "swipe 1200 500 600 500", "wait 1");
            Assert.Equal("board", Store.WeaponSlidingStoreComponent.currentItem.name);
            s.Do("tap equip", "wait 0.5");
            Assert.False(Store.weaponStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal("board", Session.Data.bridgeCharacter.selectedWeapon);
            Assert.Equal(3, Session.Data.bridgeCharacter.kit_number);
            // The equipped weapon must exist as an active clone under a parent, not only as a
            // value in the save.
            Assert.Contains(EngineHost.AllObjects(), go => go.name == "Weapon_board(Clone)" && go.transform.parent != null && go.activeInHierarchy);

            // Reopening starts on the equipped board. Back closes the store and returns input to
            // the Store state.
            s.Do("tap weapons", "wait 0.5");
            Assert.Equal("board", Store.WeaponSlidingStoreComponent.currentItem.name);
            s.Do("tap back", "wait 0.5");
            Assert.False(Store.weaponStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal(InputState.Store, Collector.GameComponent.input.state);
        }
    }

    [Fact]
    public void Coin_store_buys_a_pack_only_when_billing_answers_paid_and_counts_the_coins_up()
    {
        using (Session s = new Session())
        {
            s.Do("wait 7", "tap weapons", "wait 0.5", "tap toCoins", "wait 0.5");
            Assert.True(Store.coinStoreComponent.gameObject.activeInHierarchy);
            s.Do("tap kit_Small");
            Assert.True(s.Shown("Purchase failed"));
            Assert.Equal(750, Session.Data.coins);

            GoogleBilling.AnswerPaid(true);
            // A paid small pack adds 2400 coins at once (750 + 2400 = 3150), consumes the product
            // and plays the pack's jump animation. The shown coin counter reaches 3150 only after
            // about 2 seconds of counting up.
            s.Do("tap kit_Small");
            Assert.Equal(750 + 2400, Session.Data.coins);
            Assert.Contains("consume:coins_small", GoogleBilling.Requests);
            Assert.True(Store.coinStoreComponent.smallKit.packAnimationComponent.IsPlaying("jump"));
            s.Do("wait 2");
            Assert.True(s.Shown("coinStoreCoins: 3150@"));
            s.Do("tap back", "wait 0.5");
            Assert.False(Store.coinStoreComponent.gameObject.activeInHierarchy);
            Assert.Equal(InputState.Store, Collector.GameComponent.input.state);
            Assert.True(s.Shown("coinsAmount: +3150@"));
        }
    }

    [Fact]
    public void Button3D_swaps_on_press_fires_on_release_inside_or_on_touch_and_not_when_released_outside()
    {
        using (Session s = new Session())
        {
            s.Do("wait 7", "tap coins", "wait 0.5");
            Button3DSwapObject back = EngineHost.FindAll<Button3DSwapObject>().First();
            Button3DSwapSprite kit = EngineHost.FindAll<Button3DSwapSprite>().First();
            Vector2 kitPoint = EngineHost.ScreenPointOf(kit.gameObject);
            // Press on the kit, then drag 600 pixels away over 4 steps. The first frame shows the
            // pressed sprite. After the release outside is processed, the sprite is back to
            // default and no purchase request exists.
            EngineHost.Swipe(kitPoint, kitPoint + new Vector2(600, 0), 4);
            EngineHost.Frame();
            Assert.Equal(kit.pressedSprite, kit.spriteRenderer.sprite);
            EngineHost.RunPendingInput();
            Assert.Equal(kit.defaultSprite, kit.spriteRenderer.sprite);
            Assert.DoesNotContain("purchase:coins_smallest", GoogleBilling.Requests);

            // A tap inside back swaps in its pressed object on the press frame, but the coin store
            // stays open until the release is processed.
            EngineHost.Tap(EngineHost.ScreenPointOf(back.gameObject));
            EngineHost.Frame();
            Assert.True(back.pressedObject.activeSelf);
            Assert.False(back.defaultObject.activeSelf);
            Assert.True(Store.isCoinsStoreActive);
            EngineHost.RunPendingInput();
            Assert.False(Store.isCoinsStoreActive);
            Assert.True(back.defaultObject.activeSelf);

            s.Do("wait 0.5", "tap weapons", "wait 0.5", "key D");
            // Button3DEmpty fires on the press itself: one D step from kungfu lands on axe, and
            // axe is equipped after one frame, before pending input runs.
            Button3DEmpty equip = EngineHost.FindAll<Button3DEmpty>().First(b => b.name == "equip");
            EngineHost.Tap(EngineHost.ScreenPointOf(equip.gameObject));
            EngineHost.Frame();
            Assert.Equal("axe", Session.Data.bridgeCharacter.selectedWeapon);
            EngineHost.RunPendingInput();
        }
    }
}
