/*
 * Runs the match screen of the brawler: it builds a level from a numeric id, keeps a fixed pool of
 * enemies that it wakes up in turn, and tracks score and coins for the round. After a round it
 * runs the results screen, which covers record text, prize box, rate and no-ads dialogs, share
 * buttons and interstitial ads. Per-frame work is driven from outside through the Procedure_Of_*
 * methods, and button handlers enter through the UI* methods. A black overlay fades in and out
 * between screens, and the end of each fade switches the input state. Other components are reached
 * through the static Collector, and this object registers itself there in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gameplay : MonoBehaviour
{
    /// <summary>
    /// MAX_ENEMIES fixes the size of the enemy pool. The spawn index wraps back to 0 after the last
    /// slot.
    /// </summary>
    [Header( "Pool" )]
    public const int MAX_ENEMIES = 15;
    public Game GameComponent;
    public Rebriefing rebriefing;
    public Enemies[] enemies;
    /// <summary>
    /// Ring index of the next pool slot to wake. It is reset to 0 whenever the pool is rebuilt.
    /// </summary>
    int IndexOfCurrentEnemy;
    public FlyingCoin flyingCoin;
    /// <summary>
    /// Set at round start and read by Initiate_Rebriefing_Show to work out score per second for the
    /// round.
    /// </summary>
    public DateTime timeOfRoundStart;
    /// <summary>
    /// Initiate_Level_Constructor clears all nine level flags and then sets at most one of them
    /// from the level id.
    /// </summary>
    [Header("Select Level")]
    public bool isLevelBridge;
    public bool isLevelPrison;
    public bool isLevelFarm;
    public bool isLevelSwat;
    public bool isLevelNazi;
    public bool isLevelTramp;
    public bool isLevelChina;
    public bool isLevelPPAP;
    public bool isLevelHaloween;
    [Header("PlayerSkins")]
    public GameObject playerBridgeSkin;
    public GameObject playerPrisonSkin;
    public GameObject playerFarmSkin;
    public GameObject playerSwatSkin;
    public GameObject playerNaziSkin;
    public GameObject playerChinaSkin;
    public GameObject playerPPAPSkin;
    public GameObject playerHaloweenSkin;
    public GameObject playerTrampSkin;
    [Header("New Enemies")]
    public GameObject bridgeEnemyPrefab;
    public GameObject prisonEnemyPrefab;
    public GameObject farmEnemyPrefab;
    public GameObject swatEnemyPrefab;
    public GameObject naziEnemyPrefab;
    public GameObject chinaEnemyPrefab;
    public GameObject PPAPEnemyPrefab;
    public GameObject HaloweenEnemyPrefab;
    public GameObject trampEnemyPrefab;
    [Header("Levels")]
    public GameObject levelBridgePrefab;
    public GameObject levelPrisonPrefab;
    public GameObject levelFarmPrefab;
    public GameObject levelSwatPrefab;
    public GameObject levelNaziPrefab;
    public GameObject levelChinaPrefab;
    public GameObject levelPPAPPrefab;
    public GameObject levelHaloweenPrefab;
    public GameObject levelTrampPrefab;
    /// <summary>
    /// Scene instance of the current level prefab. Initiate_Free_Resources destroys it before the
    /// next level is built.
    /// </summary>
    GameObject currentLevelObject;
    [Header("Vignettes")]
    public SpriteRenderer vignetteObject;
    public Sprite bridge_vignette;
    public Sprite prison_vignette;
    public Sprite farm_vignette;
    public Sprite swat_vignette;
    public Sprite nazi_vignette;
    public Sprite china_vignette;
    public Sprite PPAP_vignette;
    public Sprite Haloween_vignete;
    public Sprite tramp_vignette;
    [Header( "Debriefing BG's" )]
    public Sprite bridge_DebriefingBG;
    public Sprite prison_DebriefingBG;
    public Sprite farm_DebriefingBG;
    public Sprite swat_DebriefingBG;
    public Sprite nazi_DebriefingBG;
    public Sprite china_DebriefingBG;
    public Sprite PPAP_DebriefingBG;
    public Sprite Haloween_DebriefingBG;
    public Sprite tramp_DebriefingBG;
    [Header( "Hands" )]
    public SpriteRenderer hands_sprite_left;
    public SpriteRenderer hands_sprite_right;
    public Sprite bridge_hands_sprite_left;
    public Sprite bridge_hands_sprite_right;
    public Sprite prison_hands_sprite_left;
    public Sprite prison_hands_sprite_right;
    public Sprite farm_hands_sprite_left;
    public Sprite farm_hands_sprite_right;
    public Sprite swat_hands_sprite_left;
    public Sprite swat_hands_sprite_right;
    public Sprite nazi_hands_sprite_left;
    public Sprite nazi_hands_sprite_right;
    public Sprite china_hands_sprite_left;
    public Sprite china_hands_sprite_right;
    public Sprite PPAP_hands_sprite_left;
    public Sprite PPAP_hands_sprite_right;
    public Sprite Haloween_hands_sprite_left;
    public Sprite Haloween_hands_sprite_right;
    public Sprite tramp_hands_sprite_left;
    public Sprite tramp_hands_sprite_right;

    [Header("Sound Settings")]
    public SpriteRenderer soundButtonSprite;
    public SpriteRenderer musicButtonSprite;
    public Sprite sound_sprite_enable;
    public Sprite sound_sprite_disable;
    public Sprite music_sprite_enable;
    public Sprite music_sprite_disable;
    [Header("UI Debriefing Score")]
    public Transform UIDebrief_pivot;
    public Transform UIDebrief_scalePivot;
    /// <summary>
    /// Set when the results screen shows a new record. Procedure_Of_Rebriefing reads it to scale
    /// the record pivot each frame.
    /// </summary>
    bool isRebriefingNewHighScore;
    public TextMesh UIDebrief_TextScore;
    public TextMesh UIDebrief_TextNewRecord;
    public TextMesh UIDebrief_TextOldRecord;
    [Header("Others")]
    public MeshRenderer UIProcessingScreenRenderer;
    public Device deviceComponent;
    public Leaderboard leaderboardComponent;
    public SpriteRenderer uiRebriefingScreenshotSprite;
    public GameObject uiPauseWindowPivot;
    public Animation uiPauseWindowAnimationComponent;
    public GameObject UIPauseButton;
    public GameObject UICoinsPivot;
    public GameObject flyingCoinPrefab;
    public Player playerComponent;
    public SpriteRenderer UIDebriefingBG;
    public SpriteRenderer UIPauseBG;

    public GameObject UIGameplay;
    public Animation UIRebriefingAnimation;
    public Animation UIRebriefingPresentAnimation;
    public bool isRebriefing;
    public Camera customCamera;
    public float fieldOfView;
    public TextMesh textscore;
    public TextMesh textCoins;
    public bool RespawnEnemies;
    /// <summary>
    /// Static player reference shared by all instances. It must be assigned before Start, because
    /// Initiate_Gameplay_Initialization writes to it.
    /// </summary>
    public static Player player;
    /// <summary>
    /// Prefab of the current level's enemy. The Setup* methods set it, and it has to be in place
    /// before Initiate_Enemies_Pool_Create builds the pool from it.
    /// </summary>
    public GameObject enemy;
    public int score;
    public int coins;
    public int current_Level_ID;
    public Enemy lastCreatedEnemy;
    IEnumerator prizeCouroutine;
    IEnumerator shareCoroutine;
    IEnumerator no_ads_coroutine;
    IEnumerator interstitial_black_screen_coroutine;

    IEnumerator timeForPrize_coroutine;

    public SpriteRenderer UIBlackScreen;
    /// <summary>
    /// Only the alpha channel is changed; the whole color is written to the overlay material every
    /// frame while a fade runs.
    /// </summary>
    Color ColorOfBlackScreen;
    /// <summary>
    /// Either 1 (fade to black) or 0 (fade to clear). Procedure_Of_BlackScreen compares this with
    /// isUIBlackScreenVisible to decide whether a fade is still running.
    /// </summary>
    int UIBlackScreenTargetOpacity;
    bool isUIBlackScreenVisible;
    public SpriteRenderer UIFightText;
    /// <summary>
    /// Counts down in hundredths of a second, because it is reduced by Time.deltaTime * 100.
    /// </summary>
    float timerOfUIFightFlicker;
    int durationOfUIFightFlicker;
    int countOfUIFightFlicker;
    [Header("UI Hands")]
    public GameObject HandsPivot;
    SwingingValue swingingValue;
    Vector3 startPosOfHands;
    /// <summary>
    /// Score-per-second limit. Rounds faster than this skip achievements, the record trophy and the
    /// new-record path.
    /// </summary>
    float playing_speed_limit = 8f;

    public CameraControl cameraControl;

    /// <summary>
    /// Alpha change per second, so a full fade takes about 1/6 of a second.
    /// </summary>
    float stepOfBlackScreenColor = 6f;
    
    void Awake()
    {
        // Allocates 15 empty slots. Initiate_Enemies_Pool_Create fills them when a level is built.
        this.enemies = new Enemies[ MAX_ENEMIES ];
        this.cameraControl = this.customCamera.GetComponent<CameraControl>();
    }

    void Start()
    {
        // Stores the camera's starting field of view before the aspect-ratio setup moves the
        // camera.
        this.fieldOfView = this.customCamera.fieldOfView;
        this.Initiate_Gameplay_Initialization();
        // The hands start position is read after initialization has activated HandsPivot.
        // Procedure_Of_UISwingingHands offsets from this point.
        this.startPosOfHands = this.HandsPivot.transform.position;

        this.Initiate_AspectRatio_Setup();

        Collector.GameplayComponent = this;
        
        // The star pivot starts at zero scale, so it stays invisible until something on the
        // results screen scales it up.
        this.rebriefing.starPivot.transform.localScale = Vector3.zero;

        this.Init_NoAds_Cash_Price();

        this.Localization();
    }

    /// <summary>
    /// Called when the player dies. If the interstitial timer reports it is due and ads were not
    /// bought, the timer is reset and an ad shows half a second later, with the replay button held
    /// back for 5 seconds. Otherwise the replay button comes up after 1 second.
    /// </summary>
    public void OnPlayerDeath()
    {
        Collector.adsServiceComponent.Stop_Timer_For_Interstitial();
        if ( Collector.adsServiceComponent.Check_Timer_For_Interstitial() && !Collector.GameComponent.gameData.isAdsPurchased )
        {
            Collector.adsServiceComponent.Timer_Reset_For_Interstitial();
            this.rebriefing.isInterstitialVisible = true;
            StartCoroutine( this.Show_Interstitial_Coroutine() );
        }
        else
        {
            StartCoroutine( this.rebriefing.Activate_Replay_Button_Coroutine( 1f ) );
        }
    }

    /// <summary>
    /// Adds the localized text prefabs for the no-ads button, the no-ads offer and the rate-us
    /// panel under their pivots. Every prefab whose language matches the current region language is
    /// instantiated, so two matching entries give two copies, and calling this again adds more.
    /// </summary>
    public void Localization()
    {
        Debug.Log( "Localization with: " + Collector.RegionComponent.language );

        if ( Collector.LocalizationComponent.noAdsButtonPrefab.Length > 0 )
        {
            foreach ( LocalizedPrefab pref in Collector.LocalizationComponent.noAdsButtonPrefab )
            {
                if ( pref.language == Collector.RegionComponent.language )
                {
                    GameObject go = Instantiate( pref.prefab, this.rebriefing.noAdsButtonTextPivot.position, Quaternion.identity );
                    go.transform.parent = this.rebriefing.noAdsButtonTextPivot;
                }
            }
        }

        if ( Collector.LocalizationComponent.noAdsOfferPrefab.Length > 0 )
        {
            foreach ( LocalizedPrefab pref in Collector.LocalizationComponent.noAdsOfferPrefab )
            {
                if ( pref.language == Collector.RegionComponent.language )
                {
                    Debug.Log( pref.language );
                    GameObject go = Instantiate( pref.prefab, this.rebriefing.noAdsOfferTextPivot.position, Quaternion.identity );
                    go.transform.parent = this.rebriefing.noAdsOfferTextPivot;
                }
            }
        }

        if ( Collector.LocalizationComponent.rateusOfferPrefab.Length > 0 )
        {
            foreach ( LocalizedPrefab pref in Collector.LocalizationComponent.rateusOfferPrefab )
            {
                if ( pref.language == Collector.RegionComponent.language )
                {
                    Debug.Log( pref.language );
                    GameObject go = Instantiate( pref.prefab, this.rebriefing.rateusTextPivot.position, Quaternion.identity );
                    go.transform.parent = this.rebriefing.rateusTextPivot;
                }
            }
        }

        
    }

    public void Init_NoAds_Cash_Price()
    {
        // Prefixes the char '!' to the store price string for the no-ads purchase. Char plus
        // string concatenates to a string.
        this.rebriefing.noAdsPriseText.text = '!' + Collector.BillingComponent.noAds_price_string;
    }

    public void Show_NoAds_Popup_Dialog()
    {
        Collector.soundComponent.Play_Store_Opening();
        this.rebriefing.noAdsPopupAnimationComponent.gameObject.SetActive( true );
        // Switches input to the dialog so that taps go to the popup instead of the screen behind
        // it.
        Collector.GameComponent.input.state = InputState.NoAdsDialog;
    }

    /// <summary>
    /// Restores the input state that matches the current game state. In any other state the input
    /// stays on the no-ads dialog.
    /// </summary>
    public void Hide_NoAds_Popup_Dialog()
    {
        this.rebriefing.noAdsPopupAnimationComponent.gameObject.SetActive( false );

        if ( Collector.GameComponent.gameState == GameState.Rebriefing )
        {
            Collector.GameComponent.input.state = InputState.Rebriefing;
        }
        else if ( Collector.GameComponent.gameState == GameState.Gameplay )
        {
            Collector.GameComponent.input.state = InputState.Gameplay;
        }
        else if ( Collector.GameComponent.gameState == GameState.Store )
        {
            Collector.GameComponent.input.state = InputState.Store;
        }
    }

    public void Show_NoAds_Button()
    {
        // The enumerator is kept so that Rebriefing_Hide can stop it.
        this.no_ads_coroutine = this.rebriefing.Show_NoAds_Button_Coroutine();
        StartCoroutine( this.no_ads_coroutine );
    }

    public void RateUs_Show_Dialog()
    {
        // This flag is set at once, before the dialog appears, so share, replay, prize, store and
        // leaderboard handlers already ignore taps during the 1-second delay.
        this.rebriefing.isRateUsVisible = true;
        StartCoroutine( this.RateUs_Coroutine() );
    }

    public void On_Rate_Decline()
    {
        // The dialog reappears only when launches becomes greater than rateLaunch. For example,
        // declining at 5 launches sets rateLaunch to 6, so the dialog comes back once launches
        // reaches 7.
        Collector.GameComponent.gameData.rateLaunch = Collector.GameComponent.gameData.launches + 1;
        this.RateUs_Hide_Dialog();
    }

    public void On_Rate_Accept()
    {
        AndroidNativeUtility.OpenAppRatingPage( "https://play.google.com/store/apps/details?id=com.example.game" );
        this.RateUs_Hide_Dialog();
        Collector.GameComponent.gameData.isAppRated = true;
    }

    /// <summary>
    /// Resets the overlay alpha to 0 so the next RateUs_Coroutine fades in from clear. It hides all
    /// dialog parts and gives back the replay button that the coroutine hid.
    /// </summary>
    public void RateUs_Hide_Dialog()
    {
        Color col = this.rebriefing.rate_black_screen.color;
        col.a = 0f;
        this.rebriefing.rate_black_screen.color = col;

        this.rebriefing.rate_black_screen.gameObject.SetActive( false );
        this.rebriefing.rate_image.gameObject.SetActive( false );
        this.rebriefing.rate_accept.gameObject.SetActive( false );
        this.rebriefing.rate_decline.gameObject.SetActive( false );

        this.rebriefing.isRateUsVisible = false;

        this.rebriefing.replayButton.gameObject.SetActive( true );
    }

    /// <summary>
    /// Waits 1 second, fades the overlay up by 10 alpha per second, then shows the image, the
    /// accept button and the decline button 0.1 seconds apart.
    /// </summary>
    IEnumerator RateUs_Coroutine()
    {
        float interval = 0.1f;

        yield return new WaitForSeconds( 1f );
        this.rebriefing.rate_black_screen.gameObject.SetActive( true );

        Color col = this.rebriefing.rate_black_screen.color;

        // The loop stops once alpha reaches 0.7, and each step is capped at 0.75. Starting from 0,
        // this takes about 0.07 seconds of frames.
        while ( col.a < 0.7f )
        {
            col.a += Time.deltaTime * 10f;
            if ( col.a > 0.75f )
            {
                col.a = 0.75f;
            }

            this.rebriefing.rate_black_screen.color = col;

            yield return null;
        }

        this.rebriefing.rate_image.gameObject.SetActive( true );
        yield return new WaitForSeconds( interval );
        this.rebriefing.rate_accept.gameObject.SetActive( true );
        yield return new WaitForSeconds( interval );
        this.rebriefing.rate_decline.gameObject.SetActive( true );

        // The replay button is hidden while the dialog is open. RateUs_Hide_Dialog shows it again.
        this.rebriefing.replayButton.gameObject.SetActive( false );
    }

    /// <summary>
    /// Stops the 5-second delayed replay started for the interstitial, if any, and shows the replay
    /// button at once.
    /// </summary>
    public void Force_Activate_Replay_Button()
    {
        if ( this.interstitial_black_screen_coroutine != null )
        {
            StopCoroutine( this.interstitial_black_screen_coroutine );
        }
        StartCoroutine( this.rebriefing.Force_Activate_Replay_Button_Coroutine() );
    }

    IEnumerator Show_Interstitial_Coroutine()
    {
        yield return new WaitForSeconds( 0.5f );
        Debug.Log( "Showing ads" );
        Collector.adsServiceComponent.Show_Interstitial();

        // The handle is kept so that Force_Activate_Replay_Button can cancel this 5-second wait.
        this.interstitial_black_screen_coroutine = this.rebriefing.Activate_Replay_Button_Coroutine( 5f );
        StartCoroutine( this.interstitial_black_screen_coroutine );

        this.rebriefing.ads_black_screen.gameObject.SetActive( true );
        // Dims the screen with a dark grey at about 73 percent opacity (187 of 255) while the ad
        // is up.
        this.rebriefing.ads_black_screen.color = new Color32( 17, 17, 17, 187 );
    }

    /// <summary>
    /// Every enemy tries its punch with the player's punch direction and is then moved. Every pool
    /// slot must be filled, because there is no null check here.
    /// </summary>
    public void Initiate_Enemies_Action( int directionOfPunch, bool isAdrenalinEnds )
    {
        foreach( Enemies en in this.enemies )
        {
            en.TryToPunch( directionOfPunch, isAdrenalinEnds );
            en.Move();
        }
    }

    /// <summary>
    /// Returns the direction of the first enemy that reports itself as closest, or 0 if none does.
    /// </summary>
    public int GetNextEnemyDirection()
    {
        foreach ( Enemies en in this.enemies )
        {
            if ( en.IsClosestEnemy() )
            {
                return en.GetEnemyDirection();
            }
        }

        return 0;
    }

    public void Procedure_Of_Enemies()
    {
        foreach ( Enemies en in this.enemies )
        {
            en.Update();
        }
    }

    public void Procedure_Of_Enemies_CollisionWithFallingPlayer( Vector3 positionOfFallingPlayer, int _direction )
    {
        foreach ( Enemies en in this.enemies )
        {
            en.CollisionsWithFallingPlayer( positionOfFallingPlayer, _direction );
        }
    }


    public void Initiate_Enemies_Move()
    {
        foreach( Enemies en in this.enemies )
        {
            en.Move();
        }
    }

    /// <summary>
    /// Returns the Direction of the first enemy whose swing state is true, or 0 when none is
    /// swinging.
    /// </summary>
    public int Get_Enemies_Nearest_Direction()
    {
        foreach ( Enemies en in this.enemies )
        {
            if ( en.GetSwingState() )
            {
                return en.Direction;
            }
        }

        return 0;
    }

    public void Initiate_Enemies_Respawn()
    {
        // Random.Range with int bounds excludes the upper bound, so this returns 0 or 1, and the
        // next line maps it to -1 or 1.
        int rndDirection = UnityEngine.Random.Range( 0, 2 );
        rndDirection = (rndDirection > 0) ? 1 : -1;

        // Spawns 6 units to the chosen side. For example, rndDirection 1 gives x = 6 and a facing
        // of -1, so the enemy walks toward the centre.
        Vector3 pos = new Vector3( ( 6 * rndDirection ), 0.019f, -0.033f );
        this.enemies[ IndexOfCurrentEnemy++ ].Wakeup( pos, -rndDirection );
        // After the post-increment the index can reach 15, and it is wrapped to 0. The oldest slot
        // is then reused whether or not that enemy is still active.
        if ( IndexOfCurrentEnemy > MAX_ENEMIES-1 )
        {
            IndexOfCurrentEnemy = 0;
        }
    }

    /// <summary>
    /// Wakes five enemies at distances 2, 3, 4, 5 and 6 from the centre, each on a random side,
    /// then moves the whole pool once so the round starts with a row already advancing.
    /// </summary>
    private void Initiate_Enemies_ChargeRow()
    {
        for ( int i = 2; i < 7; ++i )
        {
            int rndDirection = UnityEngine.Random.Range( 0, 2 );
            rndDirection = (rndDirection > 0) ? 1 : -1;

            Vector3 pos = new Vector3( ( i * rndDirection ), 0.019f, -0.033f );
            this.enemies[ IndexOfCurrentEnemy++ ].Wakeup( pos, -rndDirection );
            if ( IndexOfCurrentEnemy > MAX_ENEMIES - 1 )
            {
                IndexOfCurrentEnemy = 0;
            }
        }

        this.Initiate_Enemies_Move();
    }

    private void OnDrawGizmos()
    {
        // Slots are null before the pool is built and after it is cleaned, so only filled slots
        // draw their gizmos.
        if ( this.enemies.Length > 0 )
        {
            foreach( Enemies en in this.enemies )
            {
                if ( en != null )
                {
                    en.Draw();
                }
            }
        }
    }

    /// <summary>
    /// Adjusts the camera distance, the vignette width and the horizontal offsets of the coin
    /// counter and pause button to the device's aspect ratio class. Squarer screens pull the camera
    /// further back, from z -14.42 for 71x40 down to -19.32 for 5x4. An aspect ratio that matches
    /// none of the cases leaves every value as it was.
    /// </summary>
    public void Initiate_AspectRatio_Setup()
    {
        Vector3 vecFlyingCoins = this.UICoinsPivot.transform.localPosition;
		Vector3 vecHotButton = this.UIPauseButton.transform.localPosition;


		if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_1x1 )
        {
            // The x scale is replaced on a copy of the world scale, and that copy is written as
            // the local scale.
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.43f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.5f, -15.06f );
			vecFlyingCoins.x = 0.53f;
			vecHotButton.x = -0.47f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_71x40 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.43f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.5f, -14.42f );
			vecFlyingCoins.x = 0.53f;
			vecHotButton.x = -0.46f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_17x10 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.415f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.5f, -15.3f );
			vecFlyingCoins.x = 0.51f;
			vecHotButton.x = -0.44f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_5x3 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.42f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.5f, -15.58f );
			vecFlyingCoins.x = 0.5f;
			vecHotButton.x = -0.435f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_16x10 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.39f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.6f, -16.33f );
			vecFlyingCoins.x = 0.48f;
			vecHotButton.x = -0.41f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_3x2 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.38f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 2.9f, -17.51f );
			vecFlyingCoins.x = 0.45f;
			vecHotButton.x = -0.385f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_4x3 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.346f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 3.11f, -18.3f );
			vecFlyingCoins.x = 0.41f;
			vecHotButton.x = -0.34f;

		} else if ( deviceComponent.aspectRatio == DeviceAspectRatio.ratio_5x4 )
        {
            Vector3 ls = this.vignetteObject.transform.lossyScale;
            ls.x = 0.32f;
            this.vignetteObject.transform.localScale = ls;

            customCamera.transform.position = new Vector3( 0f, 3.4f, -19.32f );
			vecFlyingCoins.x = 0.38f;
			vecHotButton.x = -0.31f;
		}


        // The camera controller is given the position just chosen so that its own movement starts
        // from there.
        this.cameraControl.Position = this.customCamera.transform.position;

	    this.UICoinsPivot.transform.localPosition = vecFlyingCoins;
        this.UIPauseButton.transform.localPosition = vecHotButton;
    }

    /// <summary>
    /// Frees each enemy's animated mesh and empties its slot, then forces a garbage collection.
    /// Per-enemy calls such as Procedure_Of_Enemies must not run after this until the pool is
    /// rebuilt.
    /// </summary>
    private void Initiate_Enemies_Pool_Clean()
    {
        for( int i = 0; i < MAX_ENEMIES; ++i )
        {
            if ( this.enemies[i] != null )
            {
                this.enemies[i].DeleteAnimatedMesh();
                this.enemies[i] = null;
            }
        }

        System.GC.Collect();        
    }

    private void Initiate_Enemies_Pool_Create()
    {
        this.IndexOfCurrentEnemy = 0;

        // The old meshes are freed before new ones are made, so only one set of 15 exists at a
        // time.
        this.Initiate_Enemies_Pool_Clean();
        for ( int i = 0; i < MAX_ENEMIES; ++i )
        {
            // Each enemy is built from the current level's prefab in this.enemy, which is why the
            // Setup* calls must run first.
            this.enemies[ i ] = new Enemies( this.enemy );
            this.enemies[ i ].CreateAnimatedMesh();
        }
    }

    private void Initiate_FlyingCoins_Pool_Create()
    {        
        // The flying coin is created once, off-screen and inactive, and is kept across level
        // rebuilds.
        if ( this.flyingCoin == null )
        {
            GameObject go = Instantiate( flyingCoinPrefab, new Vector3( -15f, 2f, 0 ), Quaternion.identity );
            this.flyingCoin = go.GetComponent<FlyingCoin>();
            this.flyingCoin.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Replays the same level. A new bonus is generated, the level and player are rebuilt, and the
    /// round state is reset. Initialization sets score to 0, so the score text shows "0".
    /// </summary>
    public void Initiate_Gameplay_Restart()
    {
        Collector.BonusComponent.Generate();

        this.Initiate_Level_Constructor( current_Level_ID );
        this.playerComponent.Initiate_Player_Initialization();
        this.Initiate_Gameplay_Initialization();
        this.textscore.text = this.score.ToString();

        this.Rebriefing_Hide();
    }

    /// <summary>
    /// Resets the per-round UI: coins text, visible hands, a new swing, and the fight text flashing
    /// 7 times. Player control stays off until the black overlay has fully faded out in
    /// Procedure_Of_BlackScreen.
    /// </summary>
    public void Initiate_Gameplay_Initialization()
    {
        this.textCoins.text = this.GameComponent.gameData.coins.ToString()+"@";
        this.HandsPivot.SetActive(true);
        this.isRebriefing = false;
        player.isControlEnabled = false;

        this.swingingValue = new SwingingValue( 260f, 0f, 1 );

        // These two values are replaced at once by Initiate_BlackScreen_Hide. The net effect is an
        // opaque overlay with a target of 0, so the round opens by fading in from black.
        this.UIBlackScreenTargetOpacity = 1;
        this.isUIBlackScreenVisible = true;
        this.UIFightText.gameObject.SetActive( true );
        this.UIFightText.enabled = true;
        // With a timer of 10 hundredths and 7 flickers, the text toggles every 0.1 seconds for 0.7
        // seconds. It starts enabled, so after an odd number of toggles it ends hidden.
        this.durationOfUIFightFlicker = 10;
        this.timerOfUIFightFlicker = this.durationOfUIFightFlicker;
        this.countOfUIFightFlicker = 7;
        this.score = 0;

        this.Initiate_BlackScreen_Hide();
    }

    void On_Round_Start()
    {
        this.timeOfRoundStart = DateTime.Now;
        Debug.Log( "On Round Start" );

        // Only level id 7 changes the music at round start: the current gameplay music is stopped
        // and that level's own track is played.
        switch ( this.current_Level_ID )
        {
            case 7:
            {
                Debug.Log( "start coroutine for PPAP" );
                Collector.soundComponent.StopMusicBeforeGameplayEnd();
                Collector.soundComponent.PlayPPAPMusic();
            }
            break;
        }

    }

    /// <summary>
    /// Builds a level from its id: 0 bridge, 1 nazi, 2 prison, 3 swat, 4 farm, 5 tramp, 6 china, 7
    /// PPAP, 8 Haloween. The ads timers restart with each round.
    /// </summary>
    public void Initiate_Level_Constructor( int level_id )
    {
        Collector.soundComponent.Transition_to_Gameplay();
        Collector.soundComponent.Play_Round_Start();
        this.On_Round_Start();
        this.timeOfRoundStart = DateTime.Now;
        Collector.adsServiceComponent.Start_Timer_For_Video();
        Collector.adsServiceComponent.Start_Timer_For_Interstitial();

        // The previous level object is destroyed before any Setup* call instantiates the new one,
        // so two level objects never coexist.
        this.Initiate_Free_Resources();
        
        this.current_Level_ID = level_id;
        this.isLevelBridge = false;
        this.isLevelPrison = false;
        this.isLevelFarm = false;
        this.isLevelSwat = false;
        this.isLevelNazi = false;
        this.isLevelChina = false;
        this.isLevelPPAP = false;
        this.isLevelHaloween = false;
        this.isLevelTramp = false;

        // An id outside 0 to 8 leaves every flag false. Then no level object is created and the
        // enemy prefab stays as it was.
        switch ( level_id )
        {
            case 0:
            {
                this.isLevelBridge = true;
            }
            break;
            case 1:
            {
                this.isLevelNazi = true;
            }
            break;
            case 2:
            {
                this.isLevelPrison = true;
            } break;
            case 3:
            {
                this.isLevelSwat = true;
            }
            break;
            case 4:
            {
                this.isLevelFarm = true;
            } break;
            case 5:
            {
                this.isLevelTramp = true;
            } break;
            case 6:
            {
                this.isLevelChina = true;
            } break;
            case 7:
            {
                this.isLevelPPAP = true;
            } break;
            case 8:
            {
                this.isLevelHaloween = true;
            } break;
        }

        // Every Setup* is called. The disabled ones turn their player skin off, so only the chosen
        // level's skin stays active.
        this.SetupBridge( isLevelBridge );
        this.SetupPrison( isLevelPrison );
        this.SetupFarm( isLevelFarm );
        this.SetupSwat( isLevelSwat );
        this.SetupNazi( isLevelNazi );
        this.SetupChina( isLevelChina );
        this.SetupPPAP( isLevelPPAP );
        this.SetupHaloween( isLevelHaloween );
        this.SetupTramp( isLevelTramp );

        // The pool is rebuilt here and not earlier, because it reads the enemy prefab the Setup*
        // calls just assigned.
        this.Initiate_Enemies_Pool_Create();
        this.Initiate_FlyingCoins_Pool_Create();
        this.Initiate_Enemies_ChargeRow();
    }

    /// <summary>
    /// When enabled, applies this level's hand sprites, level object, player skin, enemy prefab and
    /// the background shared by the results and pause screens. When disabled, it only hides the
    /// skin. The other eight Setup* methods follow the same pattern.
    /// </summary>
    void SetupBridge( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.bridge_hands_sprite_left;
            this.hands_sprite_right.sprite = this.bridge_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelBridgePrefab, Vector3.zero, Quaternion.identity );
            this.playerBridgeSkin.SetActive( enable );
            this.enemy = this.bridgeEnemyPrefab;
            this.UIDebriefingBG.sprite = this.bridge_DebriefingBG;
            this.UIPauseBG.sprite = this.bridge_DebriefingBG;
        }
        else
        {
            this.playerBridgeSkin.SetActive( false );
        }
    }

    void SetupPrison( bool enable )
    {        
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.prison_hands_sprite_left;
            this.hands_sprite_right.sprite = this.prison_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelPrisonPrefab, Vector3.zero, Quaternion.identity );
            this.playerPrisonSkin.SetActive( enable );
            this.enemy = this.prisonEnemyPrefab;
            this.UIDebriefingBG.sprite = this.prison_DebriefingBG;
            this.UIPauseBG.sprite = this.prison_DebriefingBG;
        }
        else
        {
            this.playerPrisonSkin.SetActive( false );
        }
    }

    void SetupFarm( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.farm_hands_sprite_left;
            this.hands_sprite_right.sprite = this.farm_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelFarmPrefab, Vector3.zero, Quaternion.identity );
            this.playerFarmSkin.SetActive( enable );
            this.enemy = this.farmEnemyPrefab;
            this.UIDebriefingBG.sprite = this.farm_DebriefingBG;
            this.UIPauseBG.sprite = this.farm_DebriefingBG;
        }
        else
        {
            this.playerFarmSkin.SetActive( false );
        }
    }

    void SetupSwat( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.swat_hands_sprite_left;
            this.hands_sprite_right.sprite = this.swat_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelSwatPrefab, Vector3.zero, Quaternion.identity );
            this.playerSwatSkin.SetActive( enable );
            this.enemy = this.swatEnemyPrefab;
            this.UIDebriefingBG.sprite = this.swat_DebriefingBG;
            this.UIPauseBG.sprite = this.swat_DebriefingBG;
        }
        else
        {
            this.playerSwatSkin.SetActive( false );
        }
    }

    void SetupNazi( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.nazi_hands_sprite_left;
            this.hands_sprite_right.sprite = this.nazi_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelNaziPrefab, Vector3.zero, Quaternion.identity );
            this.playerNaziSkin.SetActive( enable );
            this.enemy = this.naziEnemyPrefab;
            this.UIDebriefingBG.sprite = this.nazi_DebriefingBG;
            this.UIPauseBG.sprite = this.nazi_DebriefingBG;
        }
        else
        {
            this.playerNaziSkin.SetActive( false );
        }
    }

    void SetupChina( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.china_hands_sprite_left;
            this.hands_sprite_right.sprite = this.china_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelChinaPrefab, Vector3.zero, Quaternion.identity );
            this.playerChinaSkin.SetActive( enable );
            this.enemy = this.chinaEnemyPrefab;
            this.UIDebriefingBG.sprite = this.china_DebriefingBG;
            this.UIPauseBG.sprite = this.china_DebriefingBG;
        }
        else
        {
            this.playerChinaSkin.SetActive( false );
        }
    }

    void SetupPPAP( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.PPAP_hands_sprite_left;
            this.hands_sprite_right.sprite = this.PPAP_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelPPAPPrefab, Vector3.zero, Quaternion.identity );
            this.playerPPAPSkin.SetActive( enable );
            this.enemy = this.PPAPEnemyPrefab;
            this.UIDebriefingBG.sprite = this.PPAP_DebriefingBG;
            this.UIPauseBG.sprite = this.PPAP_DebriefingBG;
        }
        else
        {
            this.playerPPAPSkin.SetActive( false );
        }
    }

    void SetupHaloween( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.Haloween_hands_sprite_left;
            this.hands_sprite_right.sprite = this.Haloween_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelHaloweenPrefab, Vector3.zero, Quaternion.identity );
            this.playerHaloweenSkin.SetActive( enable );
            this.enemy = this.HaloweenEnemyPrefab;
            this.UIDebriefingBG.sprite = this.Haloween_DebriefingBG;
            this.UIPauseBG.sprite = this.Haloween_DebriefingBG;
        }
        else
        {
            this.playerHaloweenSkin.SetActive( false );
        }
    }

    void SetupTramp( bool enable )
    {
        if ( enable )
        {
            this.hands_sprite_left.sprite = this.tramp_hands_sprite_left;
            this.hands_sprite_right.sprite = this.tramp_hands_sprite_right;
            this.currentLevelObject = Instantiate( levelTrampPrefab, Vector3.zero, Quaternion.identity );
            this.playerTrampSkin.SetActive( enable );
            this.enemy = this.trampEnemyPrefab;
            this.UIDebriefingBG.sprite = this.tramp_DebriefingBG;
            this.UIPauseBG.sprite = this.tramp_DebriefingBG;
        }
        else
        {
            this.playerTrampSkin.SetActive( false );
        }
    }

    /// <summary>
    /// Pauses only when the player allows it. Disabling the player component stops its per-frame
    /// updates until UIResumeGameplay turns it back on.
    /// </summary>
    public void UIPause()
    {
        if ( !player.IsPauseDisabled() )
        {
            this.GameComponent.input.state = InputState.Pause;
            this.GameComponent.gameState = GameState.Pause;
            Collector.playerComponent.enabled = false;
            this.uiPauseWindowPivot.SetActive( true );
            this.uiPauseWindowAnimationComponent.Play();
            // Refreshes the sound and music icons so they match the saved settings each time the
            // pause window opens.
            this.Initiate_Pause_Buttons_Refresh();
        }
    }

    public void UIResumeGameplay()
    {
        this.GameComponent.input.state = InputState.Gameplay;
        this.GameComponent.gameState = GameState.Gameplay;
        Collector.playerComponent.enabled = true;
        this.uiPauseWindowPivot.SetActive( false );
    }

    void Initiate_Pause_Buttons_Refresh()
    {
        this.Initiate_Pause_Music_Sprite_Switch();
        this.Initiate_Pause_Sound_Sprite_Switch();
    }

    void Initiate_Pause_Sound_Sprite_Switch()
    {
        if ( this.GameComponent.gameData.isSoundEnabled )
        {
            this.soundButtonSprite.sprite = this.sound_sprite_enable;
        }
        else
        {
            this.soundButtonSprite.sprite = this.sound_sprite_disable;
        }
    }

    void Initiate_Pause_Music_Sprite_Switch()
    {
        if ( this.GameComponent.gameData.isMusicEnabled )
        {
            this.musicButtonSprite.sprite = this.music_sprite_enable;
        }
        else
        {
            this.musicButtonSprite.sprite = this.music_sprite_disable;
        }
    }


    /// <summary>
    /// Flips the saved sound flag, applies it to the sound component and updates the icon. The
    /// music switch below works the same way.
    /// </summary>
    public void UISoundSwitch()
    {
        this.GameComponent.gameData.isSoundEnabled = !this.GameComponent.gameData.isSoundEnabled;
        Collector.soundComponent.Sounds_Enabled( this.GameComponent.gameData.isSoundEnabled );
        Initiate_Pause_Sound_Sprite_Switch();
    }

    public void UIMusicSwitch()
    {
        this.GameComponent.gameData.isMusicEnabled = !this.GameComponent.gameData.isMusicEnabled;
        Collector.soundComponent.Music_Enable( this.GameComponent.gameData.isMusicEnabled );
        Initiate_Pause_Music_Sprite_Switch();
    }

    /// <summary>
    /// Any running share animation is stopped before the new one starts, so show and hide never run
    /// at once. It is ignored while the rate dialog is open.
    /// </summary>
    public void UIShare()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            if ( this.shareCoroutine != null )
            {
                StopCoroutine( this.shareCoroutine );
            }

            this.shareCoroutine = this.rebriefing.Share_Buttons_Show_Coroutine();
            StartCoroutine( shareCoroutine );
        }
    }

    public void UIShare_Minimize()
    {

        if ( this.shareCoroutine != null )
        {
            StopCoroutine( this.shareCoroutine );
        }

        this.shareCoroutine = this.rebriefing.Share_Buttons_Hide_Coroutine();
        StartCoroutine( shareCoroutine );
    }

    void UIShare_Callback_Connection_Success()
    {
        Collector.UIProcessComponent.Processing_Screen_Hide();
    }

    public void UIFacebook()
    {
        // Shows the processing screen while the connection is checked. Each callback hides it
        // again, and the failure callback also shows an error.
        Collector.UIProcessComponent.Processing_Screen_Show( string.Empty );
        Collector.InternetComponent.CheckConnection( UIFacebook_Callback_Connection_Success, this.Callback_Connection_Fail );
    }

    void UIFacebook_Callback_Connection_Success()
    {
        Collector.UIProcessComponent.Processing_Screen_Hide();
    }

    /// <summary>
    /// Ignored while the rate dialog is open. The restart hides the results screen, and the replay
    /// button is then marked inactive.
    /// </summary>
    public void UIReplay()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            this.Initiate_Gameplay_Restart();
            this.rebriefing.replayButton.isInactive = true;
        }
    }

    /// <summary>
    /// Grants the prize only once per prize interval. Initiate_Rebriefing_Show clears
    /// isPresentAwarded again after intervalOfPrizeInHours have passed since timeOfGettingPrize.
    /// </summary>
    public void UIPrize()
    {
        if ( !this.rebriefing.isRateUsVisible && !Collector.GameComponent.gameData.isPresentAwarded )
        {
            StartCoroutine( this.rebriefing.RewardCoins_Coroutine( Collector.GameComponent.amountOfCoinsForPrize ) );
            Collector.GameComponent.gameData.isPresentAwarded = true;
            Collector.GameComponent.gameData.Clean_Kills_For_Prize();
            Collector.GameComponent.gameData.timeOfGettingPrize = DateTime.Now;
            Debug.Log( Collector.GameComponent.gameData.timeOfGettingPrize.ToString() );
        }
    }

    /// <summary>
    /// The first tap opens the prize box and starts the prize interval. Each later tap plays the
    /// action animation and, while coins remain, spawns one coin at a random offset and adds
    /// CoinsPerPrizeTouch to the balance. The game data is saved on every tap.
    /// </summary>
    public void GettingPrize()
    {
        if ( !this.rebriefing.isPrizeOpened )
        {
            this.rebriefing.prizeAnimation.Play( "opening" );
            Collector.soundComponent.Play_Prize_Opening();
            this.rebriefing.isPrizeOpened = true;
            Collector.GameComponent.gameData.timeOfGettingPrize = DateTime.Now;
            Collector.GameComponent.gameData.isPresentAwarded = true;
        }
        else
        {
            this.rebriefing.prizeAnimation.Stop();
            this.rebriefing.prizeAnimation.Play( "action" );

            if ( this.rebriefing.prizeCoinsLeft > 0 )
            {
                this.rebriefing.prizeCoinsLeft--;
                // The coins inside the box are hidden as soon as the last one is taken.
                if ( this.rebriefing.prizeCoinsLeft == 0 )
                {
                    this.rebriefing.coinsInBox.SetActive(false);
                }

                // The offset is drawn uniformly within plus or minus coinRndX and coinRndY around
                // the creation point.
                Vector3 offset = new Vector3( UnityEngine.Random.Range( -this.rebriefing.coinRndX, this.rebriefing.coinRndX ), UnityEngine.Random.Range( -this.rebriefing.coinRndY, this.rebriefing.coinRndY ), 0f );
                GameObject go = Instantiate( this.rebriefing.prizeCoin, this.rebriefing.prizeCoinCreationPoint.position + offset, this.rebriefing.prizeCoinCreationPoint.transform.rotation );
                go.transform.parent = this.rebriefing.prizeAnimation.transform;

                Collector.GameComponent.gameData.coins += this.rebriefing.CoinsPerPrizeTouch();
                Collector.GameComponent.Refresh_Coins_UI();
                Collector.soundComponent.Play_Prize_Picking_Coin();

                if ( this.rebriefing.prizeCoinsLeft <= 0 )
                {
                    this.rebriefing.prizeHandsAnimation.gameObject.SetActive(false);
                }
            }
            else
            {
                Collector.soundComponent.Play_Prize_Picking();
            }
        }
        Collector.GameComponent.GameData_SaveGameData();
    }

    void UIVideo_Callback_Checking_Connection_Success()
    {
        Collector.UIProcessComponent.Processing_Screen_Hide();
        Collector.UIProcessComponent.Show_Message("Show Video");
    }

    void Callback_Connection_Fail()
    {
        Collector.UIProcessComponent.Processing_Screen_Hide();
        Collector.UIProcessComponent.Show_Error( "Connection Failed" );
    }

    /// <summary>
    /// Leaves the results screen for the weapon store. Input is turned off, the enemy pool is
    /// freed, and the overlay starts fading to black. When the fade finishes,
    /// Procedure_Of_BlackScreen calls GameComponent.CallbackChangeScreen. UICoinsStore does the
    /// same for the coins store, and UIStore does so without opening a store itself.
    /// </summary>
    public void UIWeaponStore()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            Collector.soundComponent.ResumeDefaultMusic();
            Collector.soundComponent.Transition_to_Store();
            Collector.soundComponent.Play_Store_Opening();
            this.Initiate_BlackScreen_Show();
            // These flags tell the game component which way the screen change goes when the fade
            // completes.
            this.GameComponent.from_Gameplay_ToStore = true;
            this.GameComponent.from_Store_To_Gameplay = false;

            this.GameComponent.input.state = InputState.None;
            Debug.Log("RebriefButton: UIWeaponStore");
            this.Initiate_Enemies_Pool_Clean();
            Collector.StoreComponent.Open_Weapon_Store();
        }
    }

    public void UICoinsStore()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            Collector.soundComponent.ResumeDefaultMusic();
            Collector.soundComponent.Transition_to_Store();
            Collector.soundComponent.Play_Store_Opening();
            this.Initiate_BlackScreen_Show();
            this.GameComponent.from_Gameplay_ToStore = true;
            this.GameComponent.from_Store_To_Gameplay = false;

            this.GameComponent.input.state = InputState.None;
            Debug.Log( "RebriefButton: UICoinsStore" );
            this.Initiate_Enemies_Pool_Clean();
            Collector.StoreComponent.Coins_Store_Open();
        }
    }

    public void UIStore()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            Collector.soundComponent.ResumeDefaultMusic();
            Collector.soundComponent.Transition_to_Store();
            Collector.soundComponent.Play_Store_Opening();
            this.Initiate_BlackScreen_Show();
            this.GameComponent.from_Gameplay_ToStore = true;
            this.GameComponent.from_Store_To_Gameplay = false;

            this.GameComponent.input.state = InputState.None;
            Debug.Log( "RebriefButton: Store" );
            this.Initiate_Enemies_Pool_Clean();
        }
    }

    public void UILeaderboard()
    {
        if ( !this.rebriefing.isRateUsVisible )
        {
            Collector.GameServiceComponent.Leaderboard();
        }
    }

    void Leaderboard_Callback_Show()
    {
    	Collector.GameServiceComponent.Leaderboard();
    }

    /// <summary>
    /// Closes the leaderboard panel and returns both input and game state to the results screen.
    /// </summary>
    public void UILeaderboardExit()
    {
        this.leaderboardComponent.gameObject.SetActive( false );
        Collector.GameComponent.input.state = InputState.Rebriefing;
        Collector.GameComponent.gameState = GameState.Rebriefing;
    }

    /// <summary>
    /// Blocks all input while the processing screen is up.
    /// </summary>
    public void Initiate_Processing_Screen_Show()
    {
        this.GameComponent.input.state = InputState.None;
    }

    /// <summary>
    /// Gives input back to whichever screen the game state names. For other states input stays at
    /// None.
    /// </summary>
    public void Initiate_Processing_Screen_Hide()
    {
        if ( this.GameComponent.gameState == GameState.Store )
        {
            this.GameComponent.input.state = InputState.Store;
        }

        if ( this.GameComponent.gameState == GameState.Gameplay )
        {
            this.GameComponent.input.state = InputState.Gameplay;
        }

        if ( this.GameComponent.gameState == GameState.Pause )
        {
            this.GameComponent.input.state = InputState.Pause;
        }

        if ( this.GameComponent.gameState == GameState.Rebriefing )
        {
            this.GameComponent.input.state = InputState.Rebriefing;
        }
    }

    /// <summary>
    /// Starts a fade from fully black to clear. Alpha is forced to 1 here so the fade always starts
    /// opaque.
    /// </summary>
    public void Initiate_BlackScreen_Hide()
    {
        this.UIBlackScreen.gameObject.SetActive( true );
        this.ColorOfBlackScreen.a = 1;
        this.isUIBlackScreenVisible = true;
        this.UIBlackScreenTargetOpacity = 0;
    }

    /// <summary>
    /// Starts a fade to black from the current alpha. The overlay counts as not yet visible until
    /// alpha reaches 1.
    /// </summary>
    public void Initiate_BlackScreen_Show()
    {
        this.UIBlackScreen.gameObject.SetActive( true );
        this.isUIBlackScreenVisible = false;
        this.UIBlackScreenTargetOpacity = 1;
    }

    /// <summary>
    /// Advances the overlay fade by one frame. At 6 alpha per second a full fade takes about 0.17
    /// seconds. It does nothing once the target has been reached, because the visible flag then
    /// matches the target.
    /// </summary>
    public void Procedure_Of_BlackScreen()
    {
        // BlackScreen
        if( this.UIBlackScreenTargetOpacity == 1 )
        {
            if ( !this.isUIBlackScreenVisible )
            {
                this.ColorOfBlackScreen.a += this.stepOfBlackScreenColor * Time.deltaTime;
                if ( this.ColorOfBlackScreen.a >= 1 )
                {
                    this.ColorOfBlackScreen.a = 1;
                    this.isUIBlackScreenVisible = true;

                    // The screen switch happens only once the screen is fully black. Resources are
                    // freed here, while nothing is visible.
                    this.GameComponent.CallbackChangeScreen();
                    this.Initiate_Free_Resources();
                }

                this.UIBlackScreen.material.color = this.ColorOfBlackScreen;
            }
        }
        else
        {
            if ( this.UIBlackScreenTargetOpacity == 0 )
            {
                if ( this.isUIBlackScreenVisible )
                {
                    this.ColorOfBlackScreen.a -= this.stepOfBlackScreenColor * Time.deltaTime;
                    if ( this.ColorOfBlackScreen.a <= 0 )
                    {
                        this.ColorOfBlackScreen.a = 0;
                        this.isUIBlackScreenVisible = false;
                        // When fully clear, the overlay is turned off and the gameplay camera,
                        // input and state take over. Player control is switched on only at this
                        // point.
                        this.UIBlackScreen.gameObject.SetActive( false );

                        this.GameComponent.input.Camera = this.customCamera;
                        this.GameComponent.input.state = InputState.Gameplay;
                        this.GameComponent.gameState = GameState.Gameplay;
                        player.isControlEnabled = true;
                    }

                    this.UIBlackScreen.material.color = this.ColorOfBlackScreen;
                }
            }
        }
    }

    /// <summary>
    /// Toggles the fight text each time the timer runs down, until the flicker count reaches 0.
    /// </summary>
    public void Procedure_Of_UIFightText()
    {
        if ( this.countOfUIFightFlicker > 0 )
        {
            if ( this.timerOfUIFightFlicker > 0 )
            {
                this.timerOfUIFightFlicker -= Time.deltaTime * 100;
                if ( this.timerOfUIFightFlicker <= 0 )
                {
                    this.UIFightText.enabled = !this.UIFightText.enabled;
                    this.timerOfUIFightFlicker = this.durationOfUIFightFlicker;
                    --this.countOfUIFightFlicker;
                }
            }
        }
    }

    public void Initiate_AddScore()
    {
        // Adds the per-kill score from the game component and updates the on-screen score.
        this.score += this.GameComponent.ScoresPerKill;
        this.textscore.text = this.score.ToString();

        
    }

    public void Initiate_AddCoin()
    {
        // Each coin pickup adds 2 to the saved balance.
        this.GameComponent.gameData.coins += 2;

        this.textCoins.text = this.GameComponent.gameData.coins.ToString()+"@";
    }

    /// <summary>
    /// Adds coins one at a time, about 0.05 seconds apart, refreshing the counter after each. For
    /// example, 20 coins take roughly a second, plus one extra frame per coin from the trailing
    /// yield.
    /// </summary>
    public IEnumerator Getting_Coins_Coroutine( int _coins )
    {
        int coinsLeft = _coins;
        float interval = 0.05f;
        float timer = interval;

        while ( coinsLeft > 0 )
        {
            while ( timer > 0 )
            {
                timer -= Time.deltaTime;
                yield return null;
            }

            ++Collector.GameComponent.gameData.coins;
            this.Initiate_RefreshCoins();
            timer = interval;
            --coinsLeft;

            yield return null;
        }
    }

    public void Initiate_RefreshCoins()
    {
        this.textCoins.text = this.GameComponent.gameData.coins.ToString() + "@";
    }

    /// <summary>
    /// Shows the time left until the next prize, where time_interval is the time since the last
    /// prize and the total is intervalOfPrizeInHours. The text only appears when more than 30
    /// seconds remain. The ticking coroutine is restarted so only one updates the text.
    /// </summary>
    public void Show_Time_For_Prize( TimeSpan time_interval )
    {
        TimeSpan totalInterval = new TimeSpan( Collector.GameComponent.intervalOfPrizeInHours, 0, 0 );
        TimeSpan time_left = totalInterval - time_interval;

        

        TimeSpan thresHold = new TimeSpan( 0, 0, 30 );

        if ( time_left > thresHold )
        {
            string hours = time_left.Hours.ToString();
            string mins = time_left.Minutes.ToString();
            string secs = time_left.Seconds.ToString();

            hours = "0" + hours;

            // Minutes and seconds below 10 get a leading zero. For example, 5 minutes 7 seconds
            // shows as 05:07.
            if ( time_left.Minutes < 10 )
            {
                mins = "0" + mins;
            }

            if ( time_left.Seconds < 10 )
            {
                secs = "0" + secs;
            }

            Debug.Log( "осталось: " + hours + ":" + mins + ":" + secs );

            this.rebriefing.timeForPrizeText.gameObject.SetActive( true );
            this.rebriefing.timeForPrizeText.text = hours + ":" + mins + ":" + secs + "p";

            if ( this.timeForPrize_coroutine != null )
            {
                StopCoroutine( this.timeForPrize_coroutine );
            }
            this.timeForPrize_coroutine = this.Time_For_Prize_Ticking();
            StartCoroutine( this.timeForPrize_coroutine );
        }
        else
        {
            this.rebriefing.timeForPrizeText.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// Updates the countdown once a second, always recomputed from timeOfGettingPrize rather than
    /// from the caller's interval. It hides the text once 10 seconds or fewer remain. Nothing runs
    /// if the text is inactive.
    /// </summary>
    IEnumerator Time_For_Prize_Ticking()
    {
        if ( this.rebriefing.timeForPrizeText.gameObject.activeInHierarchy )
        {
            TimeSpan prize_interval = DateTime.Now - Collector.GameComponent.gameData.timeOfGettingPrize;
            TimeSpan time = new TimeSpan( Collector.GameComponent.intervalOfPrizeInHours, 0, 0 );
            TimeSpan time_left = time - prize_interval;
            TimeSpan threshold = new TimeSpan( 0, 0, 10 );

            while ( time_left > threshold )
            {
                yield return new WaitForSeconds( 1f );

                prize_interval = DateTime.Now - Collector.GameComponent.gameData.timeOfGettingPrize;
                time_left = time - prize_interval;

                string hours = time_left.Hours.ToString();
                string mins = time_left.Minutes.ToString();
                string secs = time_left.Seconds.ToString();

                hours = "0" + hours;

                if ( time_left.Minutes < 10 )
                {
                    mins = "0" + mins;
                }

                if ( time_left.Seconds < 10 )
                {
                    secs = "0" + secs;
                }

                this.rebriefing.timeForPrizeText.text = hours + ":" + mins + ":" + secs + "p";
                Debug.Log( "COROUTINE" );
            }
            this.rebriefing.timeForPrizeText.gameObject.SetActive( false );            
        }
    }

    // Rebriefing
    //============================================================

    public void Initiate_Rebriefing_Show()
    {        
        // Opens the results screen. It works out score per second for the round; for example 40
        // kills in 10 seconds gives 4, which is under the limit of 8. Faster rounds only write a
        // log line and skip achievements, the trophy and the new record. It then picks which prize
        // or offer to show, updates the record text, posts the score and saves and backs up the
        // game data.
        TimeSpan timeInGameplay = DateTime.Now - this.timeOfRoundStart;
        float scoreSpeed = (float)( this.score / timeInGameplay.TotalSeconds );
        if ( scoreSpeed > this.playing_speed_limit )
        {
            Debug.Log( "CHEATER!!!" );
        }

        Collector.analiticsService.Round_Results( this.score, DateTime.Now - this.timeOfRoundStart, Collector.playerComponent.GetDifficulty() );
        this.textCoins.text = "+" + Collector.GameComponent.gameData.coins.ToString()+"@";
        this.rebriefing.timerOfCharacters = 0;

        // The event repeater drives UI_Rebriefing_Character_Change while the results screen is
        // active. Rebriefing_Hide turns it off.
        this.rebriefing.eventRepeater.SetActive( true );
        this.Show_Achievement( Collector.GameComponent.dev_ShowStartOnRebriefing, Collector.GameComponent.dev_ShowMedalOnRebriefing );

        Collector.adsServiceComponent.Stop_Timer_For_Video();

        Collector.soundComponent.Transition_to_UI();
        Collector.soundComponent.Play_Rebriefing_Popup();
        this.GameComponent.input.state = InputState.Rebriefing;
        this.GameComponent.gameState = GameState.Rebriefing;
        this.isRebriefing = true;
        this.UIRebriefingAnimation.gameObject.SetActive( true );
        this.UIRebriefingAnimation.Play( "show" );

        TimeSpan prizeInterval = DateTime.Now - Collector.GameComponent.gameData.timeOfGettingPrize;

        // Once intervalOfPrizeInHours have passed since the last prize, the prize becomes
        // available again.
        if ( prizeInterval > new TimeSpan(Collector.GameComponent.intervalOfPrizeInHours, 0, 0 ) )
        {
            Collector.GameComponent.gameData.isPresentAwarded = false;
        }

        if ( scoreSpeed < this.playing_speed_limit )
        {

            Collector.AchievementsComponent.Reward_Achievement( this.current_Level_ID, this.score );
        }


        // At most one of these shows: the trophy for a new record above 9, the prize box if it has
        // not been awarded and the score is above 0, or else the present line. If the line does
        // not show, the prize countdown and the no-ads button (when ads were not bought) are shown
        // instead.
        if ( this.rebriefing.isPrizeOrVideoEnabled )
        {
            if ( this.score > this.GameComponent.gameData.hightScore && scoreSpeed < this.playing_speed_limit)
            {
                if ( this.score > 9 )
                {
                    Show_Kubok();
                }
            }
            else
            {
                if ( !Collector.GameComponent.gameData.isPresentAwarded && this.score > 0 )
                {
                    this.prizeCouroutine = this.rebriefing.Show_Prize_Coroutine();
                    StartCoroutine( this.prizeCouroutine );
                }
                else
                {
                    if ( this.rebriefing.Line_Show() )
                    {
                        this.rebriefing.isLinePulsing = true;
                        this.rebriefing.isLineVisible = true;
                        this.UIRebriefingPresentAnimation.gameObject.SetActive( true );
                        this.UIRebriefingPresentAnimation.Play( "show_01" );
                    }

                    if ( !this.rebriefing.isLineVisible )
                    {
                        this.Show_Time_For_Prize( prizeInterval );
                    }

                    if ( !Collector.GameComponent.gameData.isAdsPurchased && !this.rebriefing.isLineVisible )
                    {
                        this.Show_NoAds_Button();
                    }
                }                
            }
        }

        this.UIGameplay.SetActive( false );

        this.Rebriefing_Score_Pivot_Align( this.score );
        Debug.Log(scoreSpeed);
        
        Collector.GameServiceComponent.Post_Score();

        // The new-record check runs before hightScore is overwritten. The rate dialog is only
        // offered on a new record, once launches passes rateLaunch, with no interstitial up and
        // the app not yet rated.
        if ( this.score > this.GameComponent.gameData.hightScore && scoreSpeed < this.playing_speed_limit )
        {
            if ( Collector.GameComponent.gameData.launches > Collector.GameComponent.gameData.rateLaunch
                && !this.rebriefing.isInterstitialVisible
                && !Collector.GameComponent.gameData.isAppRated )
            {
                this.RateUs_Show_Dialog();
            }

            this.isRebriefingNewHighScore = true;
            this.UIDebrief_TextOldRecord.gameObject.SetActive( false );
            this.UIDebrief_TextNewRecord.gameObject.SetActive( true );
            this.UIDebrief_TextNewRecord.text = "<" + this.score.ToString() + ">";
            this.GameComponent.gameData.hightScore = this.score;
            Collector.GameServiceComponent.Post_Score();
        }
        else
        {
            this.isRebriefingNewHighScore = false;
            this.UIDebrief_TextNewRecord.gameObject.SetActive( false );
            this.UIDebrief_TextOldRecord.gameObject.SetActive( true );
            this.UIDebrief_TextOldRecord.text = "<" + this.GameComponent.gameData.hightScore.ToString() + ">";
        }

        this.UIDebrief_TextScore.text = this.score.ToString();

        Collector.GameComponent.GameData_SaveGameData();
        Collector.GameComponent.GameData_BackupGameData();
    }

    /// <summary>
    /// Places the score pivot by digit count so the number stays aligned. For example, 1234 is
    /// above 999 but not above 9999, so the four-digit offset is used.
    /// </summary>
    void Rebriefing_Score_Pivot_Align( int _score )
    {
        if ( _score > 9999999 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0322f, 0.0104f, 0.0023f );
            return;
        }

        if ( _score > 999999 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0241f, 0.0097f, 0.0024f );
            return;
        }

        if ( _score > 99999 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0178f, 0.0092f, 0.0025f );
            return;
        }

        if ( _score > 9999 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0143f, 0.0089f, 0.0025f );
            return;
        }

        if ( _score > 999 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0166f, 0.0091f, 0.0026f );
            return;
        }

        if ( _score > 99 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0124f, 0.0087f, 0.0026f );
            return;
        }

        if ( _score > 9 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.015f, 0.0089f, 0.0025f );
            return;
        }

        if ( _score <= 9 )
        {
            this.UIDebrief_pivot.localPosition = new Vector3( -0.0075f, 0.0083f, 0.0026f );
            return;
        }
    }

    /// <summary>
    /// Runs every frame on the results screen. It spins the two star-shine objects at 5 and 10
    /// degrees per second and queues the looping animations once the show animations end. The main
    /// loop is only queued while the present line is not visible.
    /// </summary>
    public void Procedure_Of_Rebriefing()
    {
        if ( this.isRebriefing )
        {
            this.rebriefing.prizeModelStarshine.transform.Rotate( 0f, 0f, Time.deltaTime * 5f );
            this.rebriefing.StarShineObject.transform.Rotate( 0f, 0f, 10f * Time.deltaTime );

            if ( !this.UIRebriefingAnimation.IsPlaying( "loop" ) && !this.rebriefing.isLineVisible )
            {
                this.UIRebriefingAnimation.PlayQueued("loop");
            }

            if ( this.rebriefing.isLineVisible && !this.UIRebriefingPresentAnimation.IsPlaying( "loop with event" ) )
            {
                this.UIRebriefingPresentAnimation.PlayQueued("loop with event");
            }

            if ( this.isRebriefingNewHighScore )
            {
                // On a new record, the pivot scale follows the animated scale pivot every frame.
                this.UIDebrief_pivot.localScale = this.UIDebrief_scalePivot.lossyScale * 0.003f;
            }
        }
    }

    /// <summary>
    /// Closes the results screen. It stops every coroutine it started, hides all dialogs, icons and
    /// prize objects, removes spawned prize coins and shows the gameplay UI again. The rate dialog
    /// reset also turns the replay button back on.
    /// </summary>
    public void Rebriefing_Hide()
    {
        this.rebriefing.timeForPrizeText.gameObject.SetActive( false );
        if ( this.timeForPrize_coroutine != null )
        {
            StopCoroutine( this.timeForPrize_coroutine );
        }

        this.rebriefing.noAdsPopupAnimationComponent.gameObject.SetActive( false );
        if ( this.no_ads_coroutine != null )
        {
            StopCoroutine( this.no_ads_coroutine );
        }

        this.rebriefing.noAdsButtonPivot.gameObject.SetActive( false );

        this.RateUs_Hide_Dialog();

        if ( this.shareCoroutine != null )
        {
            StopCoroutine( this.shareCoroutine );
        }

        if ( this.prizeCouroutine != null )
        {
            StopCoroutine( this.prizeCouroutine );
        }

        this.DeleteAllPrizeCoins();

        this.rebriefing.eventRepeater.SetActive( false );

        this.rebriefing.prizeAnimation.gameObject.SetActive( false );
        this.rebriefing.prizeHandsAnimation.gameObject.SetActive( false );

        this.rebriefing.StarShineObject.SetActive( false );
        this.rebriefing.BigAchievementIcon.SetActive( false );
        this.rebriefing.KubokIcon.SetActive( false );
        this.rebriefing.AchievementIcon.SetActive( false );
        this.rebriefing.confettiParticles.SetActive( false );

        this.rebriefing.isVideoPressed = false;

        this.isRebriefing = false;
        this.UIRebriefingAnimation.Stop("show");
        this.UIRebriefingPresentAnimation.Stop("show_01");
        this.UIRebriefingAnimation.gameObject.SetActive(false);
        this.UIRebriefingPresentAnimation.gameObject.SetActive(false);
        this.UIGameplay.SetActive(true);
        this.rebriefing.Hide_Buttons();
    }


    void DeleteAllPrizeCoins()
    {
        // Prize coins are found by their tag, so each one spawned by GettingPrize must carry the
        // tag "PrizeCoin".
        foreach ( GameObject go in GameObject.FindGameObjectsWithTag( "PrizeCoin" ) )
        {
            Destroy( go.gameObject );
        }
    }

    /// <summary>
    /// Called on each event from the repeater. The shown character changes on every second call,
    /// cycling through the characters array and wrapping to the first.
    /// </summary>
    public void UI_Rebriefing_Character_Change()
    {
        this.rebriefing.timerOfCharacters++;

        if ( this.rebriefing.timerOfCharacters > 1 )
        {
            this.rebriefing.timerOfCharacters = 0;
            this.rebriefing.characters[ this.rebriefing.indexOfCharacters ].SetActive( false );
            ++this.rebriefing.indexOfCharacters;
            if ( this.rebriefing.indexOfCharacters >= this.rebriefing.characters.Length )
            {
                this.rebriefing.indexOfCharacters = 0;
            }
            this.rebriefing.characters[ this.rebriefing.indexOfCharacters ].SetActive( true );
        }
    }

    public void Rebriefing_Present_Line_Hide()
    {
        this.rebriefing.isLineVisible = false;
        this.UIRebriefingPresentAnimation.Play( "hide" );
    }

    /// <summary>
    /// With both star and medal, the star shows first and the medal replaces it 3 seconds later.
    /// Otherwise it shows only the one that is set, or nothing.
    /// </summary>
    public void Show_Achievement( bool star, bool medal )
    {
        if ( star )
        {
            if ( medal )
            {
                StartCoroutine( this.DoubleAchievement_Coroutine() );
            }
            else
            {
                StartCoroutine( this.rebriefing.ShowAchievement_Coroutine( true ) );
            }
        }
        else
        {
            if ( medal )
            {
                StartCoroutine( this.rebriefing.ShowAchievement_Coroutine( false ) );
            }
        }
    }

    public void Show_Kubok()
    {
        StartCoroutine( this.rebriefing.ShowKubok_Coroutine() );
    }

    IEnumerator DoubleAchievement_Coroutine()
    {
        StartCoroutine( this.rebriefing.ShowAchievement_Coroutine( true ) );
        yield return new WaitForSeconds( 3f );
        // The medal is skipped if the player has left the results screen during the 3-second wait.
        if ( Collector.GameComponent.gameState == GameState.Rebriefing )
        {
            this.rebriefing.AchievementIcon.SetActive( false );
            StartCoroutine( this.rebriefing.ShowAchievement_Coroutine( false ) );
        }

    }

    /// <summary>
    /// DestroyImmediate removes the level object in the same frame, before the caller instantiates
    /// a new one. Unused assets are then unloaded.
    /// </summary>
    void Initiate_Free_Resources()
    {
        if ( this.currentLevelObject != null )
        {
            DestroyImmediate( this.currentLevelObject );
        }
        System.GC.Collect();

		Resources.UnloadUnusedAssets();
    }

    public void Procedure_Of_UISwingingHands()
    {
        // Moves the hands vertically by 0.3 times the swing value, measured from their start
        // position.
        this.HandsPivot.transform.position = new Vector3( this.startPosOfHands.x,
            this.startPosOfHands.y + ( this.swingingValue.Value * 0.3f ),
            this.startPosOfHands.z );

        this.swingingValue.Swing();
        // The centring call is made only while the value is positive.
        if ( this.swingingValue.Value > 0 )
        {
            this.swingingValue.CenterDown();
        }
    }

    public void Initiate_Fight_Start()
    {
        this.HandsPivot.SetActive( false );
        this.UIFightText.gameObject.SetActive( false );
    }

    public void Initiate_Fight_Stop()
    {
        this.HandsPivot.SetActive( false );
        this.UIFightText.gameObject.SetActive( false );
    }
}
