/*
 * Sets up the coin store screen for the device's aspect ratio and credits bought coin packs with
 * an animated count-up. Start presets ratio_16x9, classifies Camera.main.aspect into a
 * DeviceAspectRatio band, and then applies a fixed table of positions and scales. OnEnable shows
 * the balance held in Collector.GameComponent.gameData.coins. Reward_Purchased_Coins changes that
 * same balance and saves it. It then starts AddingCoins_Coroutine, which steps coinsText from the
 * old balance up to the new one.
 */
using UnityEngine;
using System.Collections;

public class CoinsSlidingStore : MonoBehaviour
{
    public Transform cameraTransform;
    public Transform coinsTextTransform;
    public Transform backButtonTransform;
    public TextMesh coinsText;

    /// <summary>
    /// Each kit's packAnimationComponent plays its "jump" clip when the matching CoinPack is
    /// credited. smallestKit through largeKit pair with Smallest, Small, Medium, Big and Large, in
    /// that order.
    /// </summary>
    public CoinStoreKit smallestKit;
    public CoinStoreKit smallKit;
    public CoinStoreKit middleKit;
    public CoinStoreKit bigKit;
    public CoinStoreKit largeKit;

    /// <summary>
    /// Start overwrites this with ratio_16x9 and then reclassifies it, so an Inspector value does
    /// not survive; TweakBasedOnAspect reads the result.
    /// </summary>
    public DeviceAspectRatio aspectRatio;

    public enum DeviceAspectRatio
    {
        ratio_16x9      =   0,
        ratio_71x40     =   1,
        ratio_17x10     =   2,
        ratio_5x3       =   3,
        ratio_16x10     =   4,
        ratio_3x2       =   5,
        ratio_4x3       =   6,
        ratio_5x4       =   7
    }

    void Start()
    {
        // Preset because AspectRatio leaves the value unchanged when the aspect is below 1.24. A
        // square screen at 1.0, for example, still gets the 16x9 layout. Classification must run
        // before TweakBasedOnAspect.
        aspectRatio = DeviceAspectRatio.ratio_16x9;
        this.AspectRatio();
        this.TweakBasedOnAspect();
    }

    void OnEnable()
    {
        // The displayed balance is rebuilt from gameData with an "@" suffix each time the store
        // object becomes active.
        coinsText.text = Collector.GameComponent.gameData.coins.ToString()+"@";
    }

    /// <summary>
    /// Tests thresholds from widest to narrowest and keeps the first one the aspect reaches, so
    /// each band runs from its threshold up to the previous one. 16:10 gives 1.6, which fails 1.66
    /// and passes 1.59, so it becomes ratio_16x10. 4:3 gives about 1.333 and lands on ratio_4x3.
    /// </summary>
    public void AspectRatio()
    {
        float aspect = Camera.main.aspect;
        if (aspect >= 1.776f)
        {
            this.aspectRatio = DeviceAspectRatio.ratio_16x9;
        }
        else
            if (aspect >= 1.76f)
            {
                this.aspectRatio = DeviceAspectRatio.ratio_71x40;
            }
            else
                if (aspect >= 1.7f)
                {
                    this.aspectRatio = DeviceAspectRatio.ratio_17x10;
                }
                else
                    if (aspect >= 1.66f)
                    {
                        this.aspectRatio = DeviceAspectRatio.ratio_5x3;
                    }
                    else
                        if (aspect >= 1.59f)
                        {
                            this.aspectRatio = DeviceAspectRatio.ratio_16x10;
                        }
                        else
                            if (aspect >= 1.45f)
                            {
                                this.aspectRatio = DeviceAspectRatio.ratio_3x2;
                            }
                            else
                                if (aspect >= 1.33f)
                                {
                                    this.aspectRatio = DeviceAspectRatio.ratio_4x3;
                                }
                                else
                                    if (aspect >= 1.24f)
                                    {
                                        this.aspectRatio = DeviceAspectRatio.ratio_5x4;
                                    }
    }

    /// <summary>
    /// The camera position is the same in every case. From 17x10 down to 5x4, the coin text x falls
    /// from 2.7 to 1.97 and the back button x rises from -2.37 to -1.7, pulling both inward on
    /// narrower screens. The button scale is 0.25 down to 16x10, 0.22 at 3x2 and 0.20 at 4x3 and
    /// 5x4.
    /// </summary>
    void TweakBasedOnAspect()
    {
        switch (this.aspectRatio)
        {
            case DeviceAspectRatio.ratio_16x9:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.77f,1.49f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.47f, 1.33f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                break;
            case DeviceAspectRatio.ratio_71x40:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.8f,1.51f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.48f, 1.35f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                break;
            case DeviceAspectRatio.ratio_17x10:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.7f,1.51f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.37f, 1.35f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                break;
            case DeviceAspectRatio.ratio_5x3:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.64f,1.51f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.31f, 1.35f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                break;
            case DeviceAspectRatio.ratio_16x10:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.53f,1.51f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.21f, 1.35f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.25f,0.25f,0.25f);
                }
                break;
            case DeviceAspectRatio.ratio_3x2:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.38f,1.53f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-2.07f, 1.38f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.22f,0.22f,0.22f);
                }
                break;
            case DeviceAspectRatio.ratio_4x3:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(2.11f,1.54f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-1.82f, 1.39f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.20f,0.20f,0.20f);
                }
                break;
            case DeviceAspectRatio.ratio_5x4:
                {
                    cameraTransform.localPosition = new Vector3(0,0.11f,-62);
                    coinsTextTransform.localPosition = new Vector3(1.97f,1.55f, -56.99f);
                    backButtonTransform.localPosition = new Vector3(-1.7f, 1.4f,-56.99f);
                    backButtonTransform.localScale = new Vector3(0.20f,0.20f,0.20f);
                }
                break;
        }
    }

    public SlidingStore storeComponent;
    /// <summary>
    /// Picks the pack's coin amount and plays that kit's jump animation. It then adds the coins to
    /// gameData, refreshes the UI and saves, tells billing to consume the pack, plays the purchase
    /// sound, and starts the text count-up.
    /// </summary>
    public void Reward_Purchased_Coins(CoinPack coin_pack)
    {
        int coins_to_add = 0;
        switch (coin_pack)
        {
            case CoinPack.Smallest:
            {
                coins_to_add = 500;
                smallestKit.packAnimationComponent.Play("jump");
            } break;
            case CoinPack.Small:
            {
                coins_to_add = 2400;
                smallKit.packAnimationComponent.Play("jump");
            } break;
            case CoinPack.Medium:
            {
                coins_to_add = 5600;
                middleKit.packAnimationComponent.Play("jump");
            } break;
            case CoinPack.Big:
            {
                coins_to_add = 11200;
                bigKit.packAnimationComponent.Play("jump");
            } break;
            case CoinPack.Large:
            {
                coins_to_add = 18000;
                largeKit.packAnimationComponent.Play("jump");
            } break;
        }

        // Read before the credit so the count-up starts from the balance the player had before
        // this purchase.
        int current_coins = Collector.GameComponent.gameData.coins;

        Collector.GameComponent.gameData.coins += coins_to_add;
        Collector.GameComponent.Refresh_Coins_UI();
        // Saved before Consume_CoinPack is called, so the credited coins are already stored when
        // billing is told the pack was used.
        Collector.GameComponent.GameData_SaveGameData();

        Collector.BillingComponent.Consume_CoinPack(coin_pack);
        Collector.soundComponent.Play_Purchasing();

        StartCoroutine(AddingCoins_Coroutine(current_coins, coins_to_add));
    }

    /// <summary>
    /// Waits 0.7 s, then writes coinsText every 0.05 s with a counting sound on each tick, and
    /// finishes with the coin-get sound. It only changes the text; gameData was already updated by
    /// the caller.
    /// </summary>
    IEnumerator AddingCoins_Coroutine(int current_coins, int coins_to_add)
    {
        yield return new WaitForSeconds(0.7f);
        Debug.Log(current_coins+coins_to_add);
        // The step is one twentieth of the amount, using integer division. All five pack amounts
        // divide by 20, so the last value shown is the exact new balance. For 500 the step is 25,
        // giving 21 values from the old balance to old+500 over about 1.05 s.
        for (int i = current_coins; i <= current_coins+coins_to_add; i+=coins_to_add/20)
        {
            coinsText.text = i.ToString()+"@";
            Collector.soundComponent.Play_Coin_Counting();
            yield return new WaitForSeconds(0.05f);
        }

        Collector.soundComponent.Play_Coin_Get();

        yield return null;
    }
}
