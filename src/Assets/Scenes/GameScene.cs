// The game's scene, built in code: every object the scripts reach, in the hierarchy they expect, with
// the Inspector values they depend on and each button's event wired to its handler, as the Unity scene
// did. Prefabs are kept under an inactive "Prefabs" object; Instantiate clones them. Art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using static SceneKit;

public static class GameScene
{
    /// <summary>
    /// Heroes, HeroLevels and HeroPrices are parallel arrays read by the same index in BuildStore,
    /// so all three must keep the same length (nine here); for example, index 3 gives the item
    /// "Swat" with level_id 3 and a price of 1000.
    /// </summary>
    public static readonly string[] Heroes = { "Bridge", "Nazi", "Prison", "Swat", "Zombie", "Tramp", "China", "PPAP", "Haloween" };
    /// <summary>
    /// Each level id equals its index, so hero i uses level i.
    /// </summary>
    public static readonly int[] HeroLevels = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
    /// <summary>
    /// Index 0 costs nothing and is also the only item BuildStore marks as unlocked.
    /// </summary>
    public static readonly int[] HeroPrices = { 0, 500, 750, 1000, 1250, 1500, 2000, 2500, 3000 };

    // the weapon store's kits in order: kit 0 "kungfu", 25 "pen", 31 "backbone"
    public static readonly string[] Weapons =
    {
        "kungfu", "axe", "baseball_beat", "board", "sword", "katana", "stick", "pipe",
        "shovel", "crowbar", "machete", "hammer", "wrench", "bat", "nunchaku", "rake",
        "guitar", "frying_pan", "light_saber", "club", "mace", "spear", "umbrella", "broom",
        "plank", "pen", "sausage", "fish", "chair", "keyboard", "bone", "backbone"
    };

    /// <summary>
    /// Builds everything in one pass, and the order of the steps matters. The InputControl and its
    /// empty button lists must exist before BuildStore and WireGameplayButtons fill them.
    /// BuildGameplay must run before the input is wired, because the input takes the player and
    /// leaderboard components from the Gameplay it returns. WireGameplayButtons must run before the
    /// Fill calls on gameplay and rebriefing, so those calls see the finished hierarchy.
    /// </summary>
    public static void Build()
    {
        // Inactive hands back the object it is given, so the transform can be taken in one step.
        // Every template is parented here, so it stays inactive in the hierarchy and its scripts
        // do not run until a clone is made.
        Transform prefabs = Inactive(Obj("Prefabs", null)).transform;

        // ---------------- Game and services (their Start runs in this order) ----------------
        GameObject gameObject = Obj("Game", null);
        // Collector is added to the same object before Game.
        gameObject.AddComponent<Collector>();
        // Game is kept as a local so later steps can fill its camera, store, gameplay and input
        // fields.
        Game game = gameObject.AddComponent<Game>();

        // Services is a root object; each service is a child of it, added in the order the header
        // comment relies on.
        Transform services = Obj("Services", null).transform;
        // The Sound component is returned so it can be passed to BuildGameplay (for the animation
        // manager) and to BuildStore (for the weapon store's press sound).
        Sound sound = BuildSound(services);
        GameService gameService = Add<GameService>("GameService", services);
        // The returned InfoService is not kept; it stays reachable only as a child of Services.
        BuildInfoService(services, prefabs);
        BuildUIProcess(services);
        Add<Internet>("Internet", services);
        ImageGenerator imageGenerator = Add<ImageGenerator>("ImageGenerator", services);
        // The background is a blank 720×400 texture, and the number array holds ten blank 12×16
        // textures, one per decimal digit 0–9.
        imageGenerator.background = BlankTexture(720, 400);
        imageGenerator.number = new Texture2D[10];
        for (int i = 0; i < 10; i++) imageGenerator.number[i] = BlankTexture(12, 16);
        // Fill is called only after the explicit background and number fields are set.
        Fill(imageGenerator);
        Device device = Add<Device>("Device", services);
        Add<Region>("Region", services);
        Localization localization = Add<Localization>("Localization", services);
        // Each of these three calls yields one child object under Prefabs per SelectedLanguage
        // value, named by the base name plus the value.
        localization.noAdsButtonPrefab = Localized("noAdsButtonText", prefabs);
        localization.noAdsOfferPrefab = Localized("noAdsOfferText", prefabs);
        localization.rateusOfferPrefab = Localized("rateusText", prefabs);
        Add<BonusService>("BonusService", services);
        Add<Achievements>("Achievements", services);
        // AdsService and BillingService are kept because buttons later bind to their methods: the
        // rewarded-video button, the no-ads purchase and the coin-pack purchases.
        AdsService ads = Add<AdsService>("AdsService", services);
        BillingService billing = Add<BillingService>("BillingService", services);
        Add<CloudService>("CloudService", services);
        Add<AnaliticsService>("AnaliticsService", services);
        Weapon_Storage weaponStorage = Add<Weapon_Storage>("WeaponStorage", services);
        // BuildWeapons walks the same Weapons array, so weaponStorage.weapons[i], game.weapon[i]
        // and the sliding store's items[i] all describe the same weapon.
        weaponStorage.weapons = BuildWeapons(prefabs);

        // ---------------- Cameras, title, overlay ----------------
        Camera storeCamera = MakeCamera("StoreCamera", null, new Vector3(0f, -0.21f, -60.19f), 1f, true);
        // The Canvas object gets no components here; it only serves as the parent of the title,
        // FPS display and console.
        Transform canvas = Obj("Canvas", null).transform;
        Title title = Add<Title>("Title", canvas);
        // Title's black screen is a UI Image child of the Title object.
        title.blackScreen = UI<UnityEngine.UI.Image>("titleBlackScreen", title.transform);
        // The colour is set to opaque black (alpha 1).
        title.blackScreen.color = new Color(0f, 0f, 0f, 1f);
        // The FPS display sits under the Canvas, with its two texts as children.
        FPSDisplayScript fps = Add<FPSDisplayScript>("FPSDisplay", canvas);
        fps.fpsTextMesh = UI<UnityEngine.UI.Text>("fps", fps.transform);
        fps.versionText = UI<UnityEngine.UI.Text>("version", fps.transform);
        // GameParams is a root object placed 100 units below the origin, with its difficulty
        // TextMesh as a child.
        GameParams gameParams = Add<GameParams>("GameParams", null, 0f, -100f, 0f);
        gameParams.diffText = Add<TextMesh>("diffText", gameParams.transform);
        // These values are set directly: timeline 100, starting difficulty 0.2, maximum 1, 0.1 per
        // segment and a hard level of 0.36.
        gameParams.timeline = 100;
        gameParams.difficulty = 0.2f;
        gameParams.maxDifficulty = 1f;
        gameParams.difficultyPerSegment = 0.1f;
        gameParams.hardLevel = 0.36f;
        // The left, right and up vectors are set to ±5 on x and 3 on y.
        gameParams.left = new Vector3(-5f, 0f, 0f);
        gameParams.right = new Vector3(5f, 0f, 0f);
        gameParams.up = new Vector3(0f, 3f, 0f);
        // The two factors are set last, to 0.0135 and 0.97.
        gameParams.factorOfDifficulty = 0.0135f;
        gameParams.factorOfCurve = 0.97f;

        // ---------------- Store ----------------
        GameObject storeObject = Inactive(Obj("Store", null));
        // The Store component lives on an object that starts inactive; Title and Game both receive
        // that object afterwards.
        Store store = storeObject.AddComponent<Store>();
        // Gameplay is filled by BuildGameplay through the out parameter, while the call itself
        // returns the inactive root object that holds it.
        Gameplay gameplay;
        // Sound, GameService, Device and BillingService all exist before this call because
        // BuildGameplay receives them.
        GameObject gameplayObject = BuildGameplay(game, sound, gameService, device, billing, prefabs, out gameplay);

        // InputControl is created with new rather than added as a component. Its five button lists
        // start empty here and are filled later by BuildStore and WireGameplayButtons. The later
        // code indexes the results list from zero, which depends on that list being empty before
        // WireGameplayButtons runs.
        game.input = new InputControl();
        game.input.Camera = storeCamera;
        game.input.StoreComponent_input = store;
        game.input.PlayerComponent_input = gameplay.playerComponent;
        game.input.LeaderboardComponent = gameplay.leaderboardComponent;
        game.input.storeButtonsList = new List<Button2D>();
        game.input.gameplayButtonsList = new List<Button2D>();
        game.input.rebriefButtonsList = new List<Button2D>();
        game.input.pauseButtonsList = new List<Button2D>();
        game.input.noAdsButtonList = new List<Button2D>();
        // Game gets both cameras, both root objects and both components, so it can reach the store
        // side and the gameplay side.
        game.StoreCamera = storeCamera;
        game.Store = storeObject;
        game.StoreComponent = store;
        game.GameplayCamera = gameplay.customCamera;
        game.Gameplay = gameplayObject;
        game.GameplayComponent = gameplay;
        // The prize interval is 6 hours and a watched video pays 25 coins.
        game.intervalOfPrizeInHours = 6;
        game.amountOfCoinsForVideo = 25;
        // Game gets one StoreWeapon per Weapons entry; only the name is set here, e.g. entry 25 is
        // named "pen".
        game.weapon = new StoreWeapon[Weapons.Length];
        for (int i = 0; i < Weapons.Length; i++)
        {
            game.weapon[i] = new StoreWeapon();
            game.weapon[i].name = Weapons[i];
        }
        // Title receives the same inactive store object that Game holds.
        title.StoreGameObject = storeObject;

        // BuildStore adds to game.input.storeButtonsList, so it must run after the lists are
        // created.
        BuildStore(store, game, storeCamera, gameService, billing, sound, prefabs);
        // WireGameplayButtons reads gameplay.rebriefing and the rebriefing animation, which
        // BuildGameplay has already set.
        WireGameplayButtons(game.input, gameplay, ads, billing);
        // Fill receives the Rebriefing and the transform of the rebriefing screen, after the
        // share, rate and prize objects have been attached to that screen.
        Fill(gameplay.rebriefing, gameplay.UIRebriefingAnimation.transform);
        Fill(gameplay);

        // secret console
        Console console = Add<Console>("Console", canvas);
        // The console's input field is a UI child of the console object.
        console.field = UI<UnityEngine.UI.InputField>("commandField", console.transform);
        // onEndEdit passes the edited text, but this listener ignores it and calls Commands with
        // no argument.
        console.field.onEndEdit.AddListener(delegate (string text) { console.Commands(); });
        // The close button sits at the console's own centre and calls console.Close.
        MakeUIButton("closeConsole", console.transform, 0f, 0f, console.Close);
        // The console is deactivated only after its field and close button are wired; Game holds
        // the inactive object.
        game.SecretConsole = Inactive(console.gameObject);
    }

    /// <summary>
    /// Builds one LocalizedPrefab per SelectedLanguage value, in the order Enum.GetValues returns
    /// them. Each entry pairs the value with an empty object under Prefabs named base name,
    /// underscore, value. For example, base "rateusText" and a value X give the object
    /// "rateusText_X". An enum with no values yields an empty array.
    /// </summary>
    static LocalizedPrefab[] Localized(string name, Transform prefabs)
    {
        SelectedLanguage[] languages = (SelectedLanguage[])System.Enum.GetValues(typeof(SelectedLanguage));
        LocalizedPrefab[] localized = new LocalizedPrefab[languages.Length];
        for (int i = 0; i < languages.Length; i++)
        {
            localized[i] = new LocalizedPrefab();
            localized[i].language = languages[i];
            localized[i].prefab = Obj(name + "_" + languages[i], prefabs);
        }
        return localized;
    }

    /// <summary>
    /// Fills the sound lists with blank clips: three punches, two weapon punches, two saber
    /// punches, two deaths and four music tracks, plus one PPAP track.
    /// </summary>
    static Sound BuildSound(Transform services)
    {
        Sound sound = Add<Sound>("Sound", services);
        sound.punches = BlankAudios("punch", 3, 0.3f);
        sound.weapon_punches = BlankAudios("weapon_punch", 2, 0.3f);
        sound.lightSaber_punches = BlankAudios("saber_punch", 2, 0.3f);
        sound.deaths = BlankAudios("death", 2, 0.5f);
        sound.music = BlankAudios("track", 4, 5f);
        sound.PPAP_music = BlankAudio("PPAP_music", 5f);
        // Main music plays from an AudioSource on its own "Music" child, which is also stored as
        // musicObject.
        sound.musicObject = Obj("Music", sound.transform);
        sound.audioSourceMusicComponent = sound.musicObject.AddComponent<AudioSource>();
        // Special music uses a second AudioSource on its own child, set to loop so it repeats
        // until it is stopped.
        sound.audioSourceSpecialMusicComponent = Add<AudioSource>("SpecialMusic", sound.transform);
        sound.audioSourceSpecialMusicComponent.loop = true;
        Fill(sound);
        return sound;
    }

    /// <summary>
    /// InfoService gets a root parent for informers, ten fixed positions and one informer template.
    /// </summary>
    static InfoService BuildInfoService(Transform services, Transform prefabs)
    {
        InfoService infoService = Add<InfoService>("InfoService", services);
        infoService.parentForInformers = Obj("Informers", null).transform;
        infoService.positions = new Vector3[10];
        // The y positions step down by 50 from -60: slot 0 is at -60, slot 1 at -110 and slot 9 at
        // -510.
        for (int i = 0; i < 10; i++) infoService.positions[i] = new Vector3(0f, -60f - 50f * i, 0f);
        // The informer template and its text live under Prefabs, so only clones of it appear.
        Informer informer = UI<Informer>("Informer", prefabs);
        informer.messageText = UI<UnityEngine.UI.Text>("informerText", informer.transform);
        infoService.prefabOfInformer = informer.gameObject;
        return infoService;
    }

    /// <summary>
    /// Builds the error, message and processing overlays and deactivates them all.
    /// </summary>
    static UIProcess BuildUIProcess(Transform services)
    {
        UIProcess ui = Add<UIProcess>("UIProcess", services);
        // Each screen holds a rectangle, which holds the text: screen, then rectangle, then text.
        ui.ErrorScreen = UI<UnityEngine.UI.Image>("errorScreen", ui.transform);
        ui.ErrorRectangle = UI<UnityEngine.UI.Image>("errorRectangle", ui.ErrorScreen.transform);
        ui.ErrorText = UI<UnityEngine.UI.Text>("errorText", ui.ErrorRectangle.transform);
        ui.MessageScreen = UI<UnityEngine.UI.Image>("messageScreen", ui.transform);
        ui.MessageRectangle = UI<UnityEngine.UI.Image>("messageRectangle", ui.MessageScreen.transform);
        ui.MessageText = UI<UnityEngine.UI.Text>("messageText", ui.MessageRectangle.transform);
        ui.ProcessingScreen = UI<UnityEngine.UI.Image>("processingScreen", ui.transform);
        // The processing text and spinner are children of the UIProcess object, not of the
        // processing screen. That is why they are deactivated separately below instead of with the
        // screen.
        ui.ProcessingText = UI<UnityEngine.UI.Text>("processingText", ui.transform);
        ui.ProcessingSpinner = UI<UnityEngine.UI.Image>("spinner", ui.transform);
        // The spinner's own component is added to the spinner image's object.
        ui.ProcessingSpinner.gameObject.AddComponent<UIProcessingSpinner>();
        Inactive(ui.ErrorScreen.gameObject);
        Inactive(ui.MessageScreen.gameObject);
        Inactive(ui.ProcessingScreen.gameObject);
        Inactive(ui.ProcessingText.gameObject);
        Inactive(ui.ProcessingSpinner.gameObject);
        return ui;
    }

    /// <summary>
    /// Builds one Weapon template per Weapons entry under Prefabs and returns their objects in the
    /// same order. The fight mode depends only on the index: 0 is kung fu, an even index is stick
    /// and an odd index is sword. For example, "axe" (1) is Sword, "baseball_beat" (2) is Stick,
    /// and "light_saber" (18) is Stick but is the only weapon with the LightSaber sound.
    /// </summary>
    public static GameObject[] BuildWeapons(Transform prefabs)
    {
        GameObject[] weapons = new GameObject[Weapons.Length];
        for (int i = 0; i < Weapons.Length; i++)
        {
            string name = Weapons[i];
            Weapon weapon = Add<Weapon>("Weapon_" + name, prefabs);
            weapon.name = name;
            weapon.fightMode = i == 0 ? FightMode.KungFu : (i % 2 == 0 ? FightMode.Stick : FightMode.Sword);
            weapon.weaponSound = name == "light_saber" ? WeaponSound.LightSaber : WeaponSound.Standart;
            // Every index that is a multiple of three is tweaked in the store: 0, 3, …, 30, which
            // is eleven of the 32 weapons.
            weapon.tweakInStore = i % 3 == 0;
            weapon.flipXscale = true;
            // Each weapon gets an empty "model" child as its model.
            weapon.model = Obj("model", weapon.transform);
            Fill(weapon);
            weapons[i] = weapon.gameObject;
        }
        return weapons;
    }

    /// <summary>
    /// Builds a store character whose "mesh" child carries an Animation with three clips. The three
    /// idle name fields below must match those clip names exactly.
    /// </summary>
    public static StoreCharacterAnimation BuildCharacter(string name, Transform parent)
    {
        StoreCharacterAnimation character = Add<StoreCharacterAnimation>(name, parent);
        character.animatedMesh = MakeAnimation(Obj("mesh", character.transform), MakeClip("idle", 1f), MakeClip("sword_idle", 1f), MakeClip("stick_idle", 1f));
        character.idleAnimation = "idle";
        character.swordIdleAnimation = "sword_idle";
        character.stickIdleAnimation = "stick_idle";
        Fill(character);
        return character;
    }

    /// <summary>
    /// Builds one enemy template under Prefabs: an Animation with two walk clips and five swing
    /// clips, a sprite body with a shadow, and three coloured markers.
    /// </summary>
    static GameObject BuildEnemy(string name, Transform prefabs)
    {
        GameObject enemy = Obj(name, prefabs);
        EnemyCharacterController controller = enemy.AddComponent<EnemyCharacterController>();
        controller.animationComponent = MakeAnimation(enemy, MakeClip("walk_0", 0.3f), MakeClip("walk_1", 0.3f));
        // a swing holds until the enemy is punched or attacks
        foreach (string swing in new[] { "leftSwing_0", "leftSwing_1", "rightSwing_0", "rightSwing_1", "rightSwing_2" })
        {
            AnimationClip clip = MakeClip(swing, 0.5f);
            // Loop wrap mode keeps a swing playing after its 0.5 length runs out.
            clip.wrapMode = WrapMode.Loop;
            controller.animationComponent.AddClip(clip, swing);
        }
        // The body sprite and its shadow are children of "Player002", not of the enemy root.
        GameObject body = Obj("Player002", enemy.transform);
        body.AddComponent<SpriteRenderer>().sprite = BlankSprite(name);
        Obj("enemy_Shadow", body.transform).AddComponent<SpriteRenderer>();
        // All three markers start inactive, two units above the enemy.
        controller.redCycle = Inactive(Obj("redCycle", enemy.transform, 0f, 2f, 0f));
        controller.yellowCycle = Inactive(Obj("yellowCycle", enemy.transform, 0f, 2f, 0f));
        controller.blueCycle = Inactive(Obj("blueCycle", enemy.transform, 0f, 2f, 0f));
        return enemy;
    }

    /// <summary>
    /// Builds count attacks named prefix_0 … prefix_{count-1}; only the last has hasTrail set. For
    /// example, Attacks("kungfu_front", 3, false, 0) gives kungfu_front_0 to _2, and only _2 has a
    /// trail. All attacks in a set share trailIndex, which selects an entry of the animation
    /// manager's two-element trail array. A count of 0 returns an empty array.
    /// </summary>
    static Attack[] Attacks(string prefix, int count, bool specialSFX, int trailIndex)
    {
        Attack[] attacks = new Attack[count];
        for (int i = 0; i < count; i++)
        {
            attacks[i] = new Attack();
            attacks[i].name = prefix + "_" + i;
            attacks[i].specialSFX = specialSFX;
            attacks[i].hasTrail = i == count - 1;
            attacks[i].trailIndex = trailIndex;
        }
        return attacks;
    }

    /// <summary>
    /// Builds the inactive Gameplay root with its camera, HUD, pause window, player, enemy and
    /// level templates and results screen, and hands back the Gameplay component through the out
    /// parameter.
    /// </summary>
    static GameObject BuildGameplay(Game game, Sound sound, GameService gameService, Device device, BillingService billing, Transform prefabs, out Gameplay gameplay)
    {
        GameObject root = Inactive(Obj("Gameplay", null));
        gameplay = root.AddComponent<Gameplay>();
        gameplay.GameComponent = game;
        gameplay.deviceComponent = device;

        // The gameplay camera is a child of the inactive root, so it is off until gameplay is
        // shown.
        gameplay.customCamera = MakeCamera("GameplayCamera", root.transform, new Vector3(0f, 2.5f, -15.06f), 2f, false);
        gameplay.customCamera.gameObject.AddComponent<CameraControl>();
        // The camera transform is the parent of the HUD, black screen, pause window and results
        // screen, so they all move with the camera.
        Transform cam = gameplay.customCamera.transform;

        // HUD, 1 unit in front of the camera
        gameplay.UIGameplay = Obj("HUD", cam, 0f, 0f, 1f);
        // HUD positions are local to this pivot: score at the top centre (y 0.45), coins at the
        // right (x 0.53) and pause at the left (x -0.47).
        Transform hud = gameplay.UIGameplay.transform;
        gameplay.textscore = Add<TextMesh>("score", hud, 0f, 0.45f, 0f);
        gameplay.UICoinsPivot = Obj("coinsPivot", hud, 0.53f, 0.45f, 0f);
        gameplay.textCoins = Add<TextMesh>("coins", gameplay.UICoinsPivot.transform);
        gameplay.UIPauseButton = Obj("pauseButtonPivot", hud, -0.47f, 0.45f, 0f);
        gameplay.HandsPivot = Obj("hands", hud, 0f, -0.3f, 0f);
        gameplay.hands_sprite_left = Add<SpriteRenderer>("handLeft", gameplay.HandsPivot.transform, -0.3f, 0f, 0f);
        gameplay.hands_sprite_right = Add<SpriteRenderer>("handRight", gameplay.HandsPivot.transform, 0.3f, 0f, 0f);
        gameplay.UIFightText = Add<SpriteRenderer>("fight", hud, 0f, 0.1f, 0f);
        gameplay.UIFightText.sprite = BlankSprite("FIGHT");
        ScoreControl scoreControl = Add<ScoreControl>("scoreDigits", hud, 0f, 0.35f, 0f);
        scoreControl.sprite = new Sprite[10];
        for (int i = 0; i < 10; i++) scoreControl.sprite[i] = BlankSprite("digit_" + i);
        scoreControl.number = new SpriteRenderer[4];
        // Four digit renderers step 0.07 to the left, so digit 0 is at x 0 and digit 3 at x -0.21.
        // Each higher index sits further left.
        for (int i = 0; i < 4; i++) scoreControl.number[i] = Add<SpriteRenderer>("digit" + i, scoreControl.transform, -0.07f * i, 0f, 0f);
        MeshRenderingLayer layer = Add<MeshRenderingLayer>("vignetteLayer", hud);
        layer.mesh = layer.gameObject.AddComponent<MeshRenderer>();
        // The vignette mesh is given the sorting layer name "vignette" and the order 2.
        layer.sorting_Layer_Name = "vignette";
        layer.sorting_Layer = 2;

        // At 0.9 in front of the camera, the black screen is nearer to the camera than the HUD,
        // which sits at 1.
        gameplay.UIBlackScreen = Add<SpriteRenderer>("blackScreen", cam, 0f, 0f, 0.9f);

        // pause window
        gameplay.uiPauseWindowPivot = Inactive(Obj("pauseWindow", cam, 0f, 0f, 0.8f));
        // The pause window's only clip is "pause_show".
        gameplay.uiPauseWindowAnimationComponent = MakeAnimation(gameplay.uiPauseWindowPivot, MakeClip("pause_show", 0.3f));
        gameplay.UIPauseBG = Add<SpriteRenderer>("pauseBG", gameplay.uiPauseWindowPivot.transform);

        // player (its animation manager starts first)
        GameObject playerObject = Obj("Player", root.transform);
        GameObject mesh = Obj("PlayerMesh", playerObject.transform);
        // The mesh gets its Animation before Player_Animation_Manager is added to the same object.
        MakeAnimation(mesh, MakeClip("kungfu_idle", 1f));
        Player_Animation_Manager animationManager = mesh.AddComponent<Player_Animation_Manager>();
        animationManager.playerMesh = mesh;
        animationManager.soundComponent = sound;
        // The kung fu and stick sets use trail 0 and the sword sets use trail 1. Each index must
        // stay below the length of the trail array, which is two.
        animationManager.kungfuFrontKick = Attacks("kungfu_front", 3, false, 0);
        animationManager.kungfuBackKick = Attacks("kungfu_back", 2, false, 0);
        animationManager.swordFrontKick = Attacks("sword_front", 2, true, 1);
        animationManager.swordBackKick = Attacks("sword_back", 2, true, 1);
        animationManager.stickFrontKick = Attacks("stick_front", 2, true, 0);
        animationManager.stickBackKick = Attacks("stick_back", 2, true, 0);
        animationManager.falls = new string[] { "fall_0", "fall_1" };
        animationManager.kungfuIdle = "kungfu_idle";
        animationManager.swordIdle = "sword_idle";
        animationManager.stickIdle = "stick_idle";
        // Both trail objects start inactive as children of the player mesh.
        animationManager.trail = new GameObject[] { Inactive(Obj("trail_0", mesh.transform)), Inactive(Obj("trail_1", mesh.transform)) };
        Fill(animationManager);
        // Player goes on the player root, not on the mesh that carries the animation manager.
        Player player = playerObject.AddComponent<Player>();
        gameplay.playerComponent = player;
        player.GameplayComponent = gameplay;
        // GameplayComponent and gameplay are two fields set to the same Gameplay.
        player.gameplay = gameplay;
        player.playerMesh = mesh;
        player.playerAnimationManager = animationManager;
        // There are nine skins, one per hero name, all children of the player mesh and all
        // inactive. The "Zombie" skin is stored in playerFarmSkin.
        gameplay.playerBridgeSkin = Inactive(Obj("skin_Bridge", mesh.transform));
        gameplay.playerNaziSkin = Inactive(Obj("skin_Nazi", mesh.transform));
        gameplay.playerPrisonSkin = Inactive(Obj("skin_Prison", mesh.transform));
        gameplay.playerSwatSkin = Inactive(Obj("skin_Swat", mesh.transform));
        gameplay.playerFarmSkin = Inactive(Obj("skin_Zombie", mesh.transform));
        gameplay.playerTrampSkin = Inactive(Obj("skin_Tramp", mesh.transform));
        gameplay.playerChinaSkin = Inactive(Obj("skin_China", mesh.transform));
        gameplay.playerPPAPSkin = Inactive(Obj("skin_PPAP", mesh.transform));
        gameplay.playerHaloweenSkin = Inactive(Obj("skin_Haloween", mesh.transform));
        // The light cycle is a child of the player.
        player.playerLightCycle = BuildLightCycle(player.transform);
        // The adrenalin bar hangs from the HUD, not the player, so it stays fixed on screen; its
        // frozen, ice and highlight parts start inactive.
        player.adrenalinPivot = Obj("adrenalinBar", hud, -0.3f, 0.38f, 0f);
        player.adrenalinLine = Obj("adrenalinLine", player.adrenalinPivot.transform);
        player.frozenAdrenalinLine = Inactive(Obj("frozenAdrenalinLine", player.adrenalinPivot.transform));
        player.adrenalinIce = Inactive(Obj("adrenalinIce", player.adrenalinPivot.transform));
        player.adrenalinHighlight = Inactive(Obj("adrenalinHighlight", player.adrenalinPivot.transform));
        // The falling-weapon template takes its impulses as min/max ranges built by Range; z speed
        // and gravity are fixed values.
        FallingWeapon fallingWeapon = Add<FallingWeapon>("FallingWeapon", prefabs);
        fallingWeapon.verticalImpulse = Range(3f, 5f);
        fallingWeapon.horizontalImpulse = Range(2f, 4f);
        fallingWeapon.angularImpulse = Range(200f, 400f);
        fallingWeapon.zSpeed = -0.5f;
        fallingWeapon.gravity = new Vector3(0f, -15f, 0f);
        player.fallingWeaponPrefab = fallingWeapon.gameObject;
        Fill(player);

        gameplay.flyingCoinPrefab = Add<FlyingCoin>("FlyingCoin", prefabs).gameObject;
        // Each hero has one enemy template and one level template under Prefabs. The "Zombie"
        // versions go to the fields named farm.
        gameplay.bridgeEnemyPrefab = BuildEnemy("Enemy_Bridge", prefabs);
        gameplay.naziEnemyPrefab = BuildEnemy("Enemy_Nazi", prefabs);
        gameplay.prisonEnemyPrefab = BuildEnemy("Enemy_Prison", prefabs);
        gameplay.swatEnemyPrefab = BuildEnemy("Enemy_Swat", prefabs);
        gameplay.farmEnemyPrefab = BuildEnemy("Enemy_Zombie", prefabs);
        gameplay.trampEnemyPrefab = BuildEnemy("Enemy_Tramp", prefabs);
        gameplay.chinaEnemyPrefab = BuildEnemy("Enemy_China", prefabs);
        gameplay.PPAPEnemyPrefab = BuildEnemy("Enemy_PPAP", prefabs);
        gameplay.HaloweenEnemyPrefab = BuildEnemy("Enemy_Haloween", prefabs);
        gameplay.levelBridgePrefab = Obj("Level_Bridge", prefabs);
        gameplay.levelNaziPrefab = Obj("Level_Nazi", prefabs);
        gameplay.levelPrisonPrefab = Obj("Level_Prison", prefabs);
        gameplay.levelSwatPrefab = Obj("Level_Swat", prefabs);
        gameplay.levelFarmPrefab = Obj("Level_Zombie", prefabs);
        gameplay.levelTrampPrefab = Obj("Level_Tramp", prefabs);
        gameplay.levelChinaPrefab = Obj("Level_China", prefabs);
        gameplay.levelPPAPPrefab = Obj("Level_PPAP", prefabs);
        gameplay.levelHaloweenPrefab = Obj("Level_Haloween", prefabs);

        // The results screen is built last, once the camera transform and the prefabs root exist.
        BuildRebriefing(gameplay, cam, prefabs);
        return root;
    }

    /// <summary>
    /// Wraps a min/max pair in a new RandomValue; for example, Range(3f, 5f) gives min 3 and max 5.
    /// </summary>
    static RandomValue Range(float min, float max)
    {
        RandomValue value = new RandomValue();
        value.min = min;
        value.max = max;
        return value;
    }

    /// <summary>
    /// The light cycle's "lightWindow" child holds an Animation with "popup" and "popdown" clips.
    /// </summary>
    public static PlayerLightCycle BuildLightCycle(Transform parent)
    {
        PlayerLightCycle lightCycle = Add<PlayerLightCycle>("LightCycle", parent);
        lightCycle.animationComponent = MakeAnimation(Obj("lightWindow", lightCycle.transform), MakeClip("popup", 0.3f), MakeClip("popdown", 0.1f));
        return lightCycle;
    }

    /// <summary>
    /// Builds the results screen under the gameplay camera and fills a new Rebriefing object. That
    /// object is assigned to gameplay.rebriefing before any of its fields are set, so everything
    /// set later lands on the object Gameplay holds.
    /// </summary>
    static void BuildRebriefing(Gameplay gameplay, Transform cam, Transform prefabs)
    {
        Rebriefing r = new Rebriefing();
        gameplay.rebriefing = r;

        GameObject screen = Inactive(Obj("Rebriefing", cam, 0f, 0f, 1f));
        // The loop clip is given 0.5f and "Event" beyond its length, and RebriefingAnimationEvents
        // is added to the same object that carries this Animation.
        gameplay.UIRebriefingAnimation = MakeAnimation(screen, MakeClip("show", 0.5f), MakeClip("loop", 1f, 0.5f, "Event"));
        screen.AddComponent<RebriefingAnimationEvents>();
        Transform s = screen.transform;

        // The score text hangs from scorePivot, while scaleScorePivot is a separate object at the
        // same position.
        gameplay.UIDebrief_pivot = Obj("scorePivot", s, 0f, 0.3f, 0f).transform;
        gameplay.UIDebrief_scalePivot = Obj("scaleScorePivot", s, 0f, 0.3f, 0f).transform;
        gameplay.UIDebrief_TextScore = Add<TextMesh>("roundScore", gameplay.UIDebrief_pivot);
        gameplay.UIDebrief_TextNewRecord = Add<TextMesh>("newRecord", s, 0f, 0.2f, 0f);
        gameplay.UIDebrief_TextOldRecord = Add<TextMesh>("record", s, 0f, 0.2f, 0f);
        gameplay.UIDebriefingBG = Add<SpriteRenderer>("rebriefingBG", s, 0f, 0f, 0.05f);
        // Of the three character slots, only the first starts active.
        r.characters = new GameObject[] { Obj("character_0", s), Inactive(Obj("character_1", s)), Inactive(Obj("character_2", s)) };
        r.eventRepeater = Inactive(Obj("eventRepeater", s));
        // The star, medal, trophy, star shine and starPivot all share the position (-0.5, 0.3).
        r.AchievementIcon = Inactive(Obj("star", s, -0.5f, 0.3f, 0f));
        r.BigAchievementIcon = Inactive(Obj("medal", s, -0.5f, 0.3f, 0f));
        r.KubokIcon = Inactive(Obj("trophy", s, -0.5f, 0.3f, 0f));
        r.StarShineObject = Inactive(Obj("starShine", s, -0.5f, 0.3f, 0f));
        r.confettiParticles = Inactive(Obj("confetti", s));
        r.starPivot = Obj("starPivot", s, -0.5f, 0.3f, 0f);

        // the present and the video line
        r.prizeAnimation = MakeAnimation(Inactive(Obj("prize", s, 0f, 0.05f, 0f)), MakeClip("opening", 0.5f), MakeClip("action", 0.2f));
        r.prizeHandsAnimation = MakeAnimation(Inactive(Obj("prizeHands", s, 0f, -0.05f, 0f)), MakeClip("popup", 0.3f), MakeClip("poping", 0.6f));
        r.coinsInBox = Obj("coinsInBox", r.prizeAnimation.transform);
        r.prizeCoinCreationPoint = Obj("prizeCoinPoint", r.prizeAnimation.transform, 0f, 0.05f, 0f).transform;
        r.prizeModelStarshine = Add<SpriteRenderer>("prizeStarshine", r.prizeAnimation.transform);
        // The random coin spread is set to 0.05 on x and 0.02 on y.
        r.coinRndX = 0.05f;
        r.coinRndY = 0.02f;
        PrizeCoin prizeCoin = Add<PrizeCoin>("PrizeCoin", prefabs);
        // Unity only accepts a tag listed in the project's tag settings, so "PrizeCoin" must be
        // defined there.
        prizeCoin.gameObject.tag = "PrizeCoin";
        prizeCoin.life = 1.5f;
        prizeCoin.gravity = new Vector3(0f, -2f, 0f);
        prizeCoin.velocity = new Vector3(0f, 0.5f, 0f);
        r.prizeCoin = prizeCoin.gameObject;
        r.timeForPrizeText = Add<TextMesh>("timeForPrize", s, 0f, -0.2f, 0f);
        Inactive(r.timeForPrizeText.gameObject);
        GameObject line = Inactive(Obj("presentLine", s, 0f, -0.15f, 0f));
        // The line's three clips are given extra time and name arguments, like the loop clip
        // above; "loop with event" gets two such pairs.
        gameplay.UIRebriefingPresentAnimation = MakeAnimation(line, MakeClip("show_01", 0.3f, 0.1f, "First_Event"),
            MakeClip("loop with event", 1f, 0.2f, "Event", 0.6f, "Event_End"), MakeClip("hide", 0.3f));
        VideoLine videoLine = line.AddComponent<VideoLine>();
        videoLine.AdditiveButton = Inactive(Obj("videoGlow", line.transform));
        r.rewardCoinEmitter = Obj("rewardCoinEmitter", s, 0f, -0.15f, 0f).transform;
        r.prizeCoinEmitter = Obj("prizeCoinEmitter", s, 0f, 0.05f, 0f).transform;
        // The results screen and the HUD both sit one unit in front of the camera, so this (0.53,
        // 0.45) point is the same spot as the HUD's coins pivot.
        r.rewardCoinsDestination = Obj("rewardCoinsDestination", s, 0.53f, 0.45f, 0f).transform;
        r.transitionCoin = Add<TransitionCoin>("TransitionCoin", prefabs).gameObject;

        // offers
        r.noAdsButtonPivot = Inactive(Obj("noAds", s, -0.85f, -0.1f, 0f));
        r.noAdsAnimationComponent = MakeAnimation(r.noAdsButtonPivot, MakeClip("popdown", 0.3f));
        r.noAdsButtonTextPivot = Obj("noAdsButtonText", r.noAdsButtonPivot.transform).transform;
        // The popup sits 0.05 toward the camera, in front of the screen's other parts.
        GameObject popup = Inactive(Obj("noAdsPopup", s, 0f, 0f, -0.05f));
        r.noAdsPopupAnimationComponent = MakeAnimation(popup, MakeClip("popup", 0.3f));
        r.noAdsOfferTextPivot = Obj("noAdsOfferText", popup.transform).transform;
        r.noAdsPriseText = Add<TextMesh>("noAdsPrice", popup.transform, 0f, 0.1f, 0f);
        r.rate_black_screen = Add<SpriteRenderer>("rateBlackScreen", s, 0f, 0f, -0.04f);
        r.rate_image = Add<SpriteRenderer>("rateImage", s, 0f, 0.1f, -0.05f);
        // The rate-us text pivot is the rate image itself.
        r.rateusTextPivot = r.rate_image.transform;
        Inactive(r.rate_black_screen.gameObject);
        Inactive(r.rate_image.gameObject);
        // At -0.06, the ads black screen is nearer to the camera than every other part of the
        // results screen.
        r.ads_black_screen = Add<SpriteRenderer>("adsBlackScreen", s, 0f, 0f, -0.06f);
        Inactive(r.ads_black_screen.gameObject);
    }

    // the results, pause and fight buttons (Button2D in InputControl's lists by state)
    static void WireGameplayButtons(InputControl input, Gameplay gameplay, AdsService ads, BillingService billing)
    {
        // r and s are shorthands for the Rebriefing and its screen transform.
        Rebriefing r = gameplay.rebriefing;
        Transform s = gameplay.UIRebriefingAnimation.transform;

        // The pause button is a child of the HUD's pause pivot and is the only entry in the
        // gameplay list.
        input.gameplayButtonsList.Add(MakeButton("pause", gameplay.UIPauseButton.transform, 0f, 0f, 0f, 0.04f, gameplay.UIPause));

        Transform window = gameplay.uiPauseWindowPivot.transform;
        input.pauseButtonsList.Add(MakeButton("resume", window, 0f, 0.1f, 0f, 0.05f, gameplay.UIResumeGameplay));
        // The sound and music buttons also get SpriteRenderers, which Gameplay uses to swap
        // between the on and off sprites set below.
        Button2D soundButton = MakeButton("sound", window, -0.15f, -0.1f, 0f, 0.05f, gameplay.UISoundSwitch);
        gameplay.soundButtonSprite = soundButton.gameObject.AddComponent<SpriteRenderer>();
        Button2D musicButton = MakeButton("music", window, 0.15f, -0.1f, 0f, 0.05f, gameplay.UIMusicSwitch);
        gameplay.musicButtonSprite = musicButton.gameObject.AddComponent<SpriteRenderer>();
        input.pauseButtonsList.Add(soundButton);
        input.pauseButtonsList.Add(musicButton);
        gameplay.sound_sprite_enable = BlankSprite("sound_on");
        gameplay.sound_sprite_disable = BlankSprite("sound_off");
        gameplay.music_sprite_enable = BlankSprite("music_on");
        gameplay.music_sprite_disable = BlankSprite("music_off");

        Transform popup = r.noAdsPopupAnimationComponent.transform;
        // Buy calls billing.Purchase_NoAds and close hides the popup; both are children of the
        // no-ads popup.
        input.noAdsButtonList.Add(MakeButton("buy", popup, 0.15f, -0.1f, 0f, 0.05f, billing.Purchase_NoAds));
        input.noAdsButtonList.Add(MakeButton("close", popup, -0.15f, -0.1f, 0f, 0.05f, gameplay.Hide_NoAds_Popup_Dialog));

        // results is the same List object as input.rebriefButtonsList, so every Add below lands in
        // InputControl.
        List<Button2D> results = input.rebriefButtonsList;
        // The list is still empty at this point, so the ads black screen becomes element 0. Its
        // 2×2 bounds cover the screen, and pressing it calls Force_Activate_Replay_Button.
        results.Add(r.ads_black_screen.gameObject.AddComponent<Button2D>());
        results[0].bounds = new Vector2(2f, 2f);
        results[0].someEvent = new UnityEvent();
        results[0].someEvent.AddListener(gameplay.Force_Activate_Replay_Button);
        results.Add(MakeButton("rateAccept", r.rate_image.transform, 0.2f, -0.2f, 0f, 0.05f, gameplay.On_Rate_Accept));
        results.Add(MakeButton("rateDecline", r.rate_image.transform, -0.2f, -0.2f, 0f, 0.05f, gameplay.On_Rate_Decline));
        // Indexes 1 and 2 are the rate accept and decline buttons only because exactly one button
        // was added before them. The exit button is inserted at the front later, which shifts them
        // to 2 and 3.
        r.rate_accept = results[1].gameObject.AddComponent<SpriteRenderer>();
        r.rate_decline = results[2].gameObject.AddComponent<SpriteRenderer>();
        Inactive(r.rate_accept.gameObject);
        Inactive(r.rate_decline.gameObject);
        r.replayButton = MakeButton("replay", s, 0f, -0.35f, 0f, 0.05f, gameplay.UIReplay);
        // The replay button is flagged isInactive from the start, and it is also stored in
        // r.replayButton.
        r.replayButton.isInactive = true;
        results.Add(r.replayButton);
        results.Add(MakeButton("store", s, -0.6f, -0.35f, 0f, 0.05f, gameplay.UIStore));
        results.Add(MakeButton("weapons", s, -0.4f, -0.35f, 0f, 0.05f, gameplay.UIWeaponStore));
        results.Add(MakeButton("coins", s, 0.4f, -0.35f, 0f, 0.05f, gameplay.UICoinsStore));
        // The prize and video buttons are children of the present line and start inactive, so they
        // appear with it.
        Button2D prizeButton = MakeButton("prizeButton", gameplay.UIRebriefingPresentAnimation.transform, -0.2f, 0f, 0f, 0.05f, gameplay.UIPrize);
        r.prizeButton = Inactive(prizeButton.gameObject);
        results.Add(prizeButton);
        Button2D videoButton = MakeButton("video", gameplay.UIRebriefingPresentAnimation.transform, 0.2f, 0f, 0f, 0.05f, ads.Show_Rewarded_Video);
        r.videoButton = Inactive(videoButton.gameObject);
        results.Add(videoButton);
        // The prize box's Button2D sits on the prize Animation's own object, with 0.08×0.08
        // bounds, and calls GettingPrize.
        Button2D prizeBox = r.prizeAnimation.gameObject.AddComponent<Button2D>();
        prizeBox.bounds = new Vector2(0.08f, 0.08f);
        prizeBox.someEvent = new UnityEvent();
        prizeBox.someEvent.AddListener(gameplay.GettingPrize);
        results.Add(prizeBox);
        Button2D noAdsButton = r.noAdsButtonPivot.AddComponent<Button2D>();
        noAdsButton.bounds = new Vector2(0.05f, 0.05f);
        noAdsButton.someEvent = new UnityEvent();
        noAdsButton.someEvent.AddListener(gameplay.Show_NoAds_Popup_Dialog);
        results.Add(noAdsButton);

        // sharing
        SharingService sharing = Add<SharingService>("SharingService", gameplay.transform);
        Button2D share = MakeButton("share", s, 0.85f, 0.3f, 0f, 0.05f, gameplay.UIShare);
        // Share and share-minimize sit at the same spot (0.85, 0.3); minimize starts inactive.
        Button2D minimize = MakeButton("shareMinimize", s, 0.85f, 0.3f, 0f, 0.05f, gameplay.UIShare_Minimize);
        Button2D native = MakeButton("nativeShare", s, 0.85f, 0.15f, 0f, 0.05f, sharing.Share_Media);
        Button2D instagram = MakeButton("instagram", s, 0.85f, 0f, 0f, 0.05f, sharing.Post_Screen_To_Instagram);
        Button2D twitter = MakeButton("twitter", s, 0.85f, -0.15f, 0f, 0.05f, sharing.Post_Screen_To_Twitter);
        // MakeButton is given two actions here: Gameplay's UIFacebook and the sharing service's
        // Facebook post.
        Button2D facebook = MakeButton("facebook", s, -0.85f, 0.3f, 0f, 0.05f, gameplay.UIFacebook, sharing.Post_Screen_To_Facebook);
        Button2D iosTwitter = MakeButton("iosTwitter", s, -0.85f, 0.15f, 0f, 0.05f, sharing.Post_Screen_To_Twitter);
        r.shareButton = share.gameObject.AddComponent<SpriteRenderer>();
        r.shareMinimizeButton = Inactive(minimize.gameObject).AddComponent<SpriteRenderer>();
        r.nativeShareButton = Inactive(native.gameObject).AddComponent<SpriteRenderer>();
        r.android_share_instagram = Inactive(instagram.gameObject).AddComponent<SpriteRenderer>();
        r.android_share_twitter = Inactive(twitter.gameObject).AddComponent<SpriteRenderer>();
        // The Facebook button is the only share target that is not deactivated, along with the
        // main share button.
        r.ios_share_facebook = facebook.gameObject.AddComponent<SpriteRenderer>();
        r.ios_share_twitter = Inactive(iosTwitter.gameObject).AddComponent<SpriteRenderer>();
        results.Add(share);
        results.Add(minimize);
        results.Add(native);
        results.Add(instagram);
        results.Add(twitter);
        results.Add(facebook);
        results.Add(iosTwitter);

        // leaderboards: Google Play's and the local panel
        Leaderboard leaderboard = UI<Leaderboard>("LeaderboardPanel", s, 0f, 0f);
        leaderboard.transform.localPosition = new Vector3(0f, 0f, -0.1f);
        // Seven rows step 0.08 downward from 0.3, so row 0 is at 0.3 and row 6 at -0.18.
        leaderboard.items = new LeaderboardItem[7];
        for (int i = 0; i < leaderboard.items.Length; i++)
        {
            LeaderboardItem item = UI<LeaderboardItem>("leader_" + i, leaderboard.transform, 0f, 0.3f - 0.08f * i);
            item.line = UI<UnityEngine.UI.Image>("line", item.transform);
            item.icon = UI<UnityEngine.UI.Image>("icon", item.transform);
            item.rank = UI<UnityEngine.UI.Text>("rank_" + i, item.transform);
            item.itemName = UI<UnityEngine.UI.Text>("name_" + i, item.transform);
            item.score = UI<UnityEngine.UI.Text>("score_" + i, item.transform);
            leaderboard.items[i] = item;
        }
        // Insert puts the exit button at index 0, shifting every earlier entry up by one.
        results.Insert(0, MakeButton("exit", leaderboard.transform, 0.6f, -0.35f, 0f, 0.05f, gameplay.UILeaderboardExit));
        // The panel is deactivated after its rows and exit button are built; the Gameplay field
        // and the input both refer to it.
        Inactive(leaderboard.gameObject);
        gameplay.leaderboardComponent = leaderboard;
        // This button runs UILeaderboard and then activates the panel.
        results.Add(MakeButton("leaderboard", s, 0.6f, -0.35f, 0f, 0.05f, gameplay.UILeaderboard, delegate { leaderboard.gameObject.SetActive(true); }));
    }

    /// <summary>
    /// Builds the hero store under the Store object. The shop, the coin store and the weapon store
    /// are all children of it, and their buttons are added to the store list or given to a Button3D
    /// manager.
    /// </summary>
    static void BuildStore(Store store, Game game, Camera storeCamera, GameService gameService, BillingService billing, Sound sound, Transform prefabs)
    {
        Transform root = store.transform;
        store.GameComponent = game;
        store.CameraOfStore = storeCamera;
        store.shopPivot = Obj("shopPivot", root);
        store.transformOfItemsPivot = Obj("items", store.shopPivot.transform).transform;
        store.transformOfStorePivot = Obj("storePivot", root).transform;
        // The items array is created with one empty slot per hero, while storeItems is filled
        // below with one Item per hero.
        store.items = new StoreItem[Heroes.Length];
        store.storeItems = new Item[Heroes.Length];
        for (int i = 0; i < Heroes.Length; i++)
        {
            Item item = new Item();
            item.name = Heroes[i];
            item.level_id = HeroLevels[i];
            item.positionInStore = i;
            item.coinsPrise = HeroPrices[i];
            // Only hero 0 ("Bridge") starts unlocked, matching its price of 0.
            item.isUnlocked = i == 0;
            item.characterPrefab = BuildCharacter("Character_" + Heroes[i], prefabs).gameObject;
            // Fill receives each Item together with the prefabs root.
            Fill(item, prefabs);
            store.storeItems[i] = item;
        }
        // A single StoreItem template is shared by the store for every hero.
        store.storeItemPrefab = BuildStoreItem(store, gameService, prefabs);
        store.ambientPrefab = Add<SpriteRenderer>("Ambient", prefabs).gameObject;

        List<Button2D> buttons = game.input.storeButtonsList;
        // Store buttons use store-space units (for example, coins at (20, 28) with size 1.5), far
        // larger than the gameplay HUD offsets.
        Button2D coins = MakeButton("coins", root, 20f, 28f, 0f, 1.5f, store.Coins_Store_Open);
        store.coinsAmount = Add<TextMesh>("coinsAmount", coins.transform);
        store.coinsAnimation = MakeAnimation(coins.gameObject, MakeClip("NoMoneyAnim 1", 0.4f));
        store.coinsHighlightObject = Inactive(Obj("coinsHighlight", coins.transform));
        buttons.Add(coins);
        buttons.Add(MakeButton("weapons", root, 0f, -26f, 0f, 1.5f, store.Open_Weapon_Store));
        // Restore is parented to the store camera, so it stays in the same place on screen while
        // the store moves.
        Button2D restore = MakeButton("restore", storeCamera.transform, 0f, 0f, 0f, 0.1f, store.UI_Restore_Purchases);
        store.restorePurchaseButton = restore.gameObject;
        buttons.Add(restore);
        // Buttons A and B each pass their letter to game.CheckSecretKey. B is a child of A, offset
        // 4 on x, so it moves with A.
        Button2D buttonA = MakeButton("A", root, 0f, 0f, 0f, 1.5f, delegate { game.CheckSecretKey('A'); });
        store.buttonA = buttonA.gameObject;
        buttons.Add(buttonA);
        buttons.Add(MakeButton("B", buttonA.transform, 4f, 0f, 0f, 1.5f, delegate { game.CheckSecretKey('B'); }));
        // The developers screen and its hide button sit 5 units toward the camera; both start
        // inactive.
        store.developersScreenObject = Inactive(Obj("developersScreen", root, 0f, 0f, -5f));
        Button2D hideDevelopers = MakeButton("hideDevelopers", root, 0f, -20f, -5f, 1.5f, store.Hide_Developes_Screen);
        store.developersScreenButton = Inactive(hideDevelopers.gameObject);
        buttons.Add(hideDevelopers);
        // The black screen and white flash sit 10 units toward the camera, in front of the
        // developers screen.
        store.UIBlackScreenSprite = Add<SpriteRenderer>("storeBlackScreen", root, 0f, 0f, -10f);
        store.UIWhiteScreenAnimation = MakeAnimation(Obj("whiteScreen", root, 0f, 0f, -10f), MakeClip("flash", 0.3f));
        Fill(store);

        // coin store: its own camera and Button3D buttons
        GameObject coinStoreObject = Inactive(Obj("CoinStore", root));
        CoinsSlidingStore coinStore = coinStoreObject.AddComponent<CoinsSlidingStore>();
        Button3DManager coinManager = coinStoreObject.AddComponent<Button3DManager>();
        coinManager.buttons = new List<Button3D>();
        Camera coinCamera = MakeCamera("CoinStoreCamera", coinStoreObject.transform, Vector3.zero, 3f, true);
        coinManager.cameraForProjection = coinCamera;
        coinStore.cameraTransform = coinCamera.transform;
        coinStore.coinsText = Add<TextMesh>("coinStoreCoins", coinStoreObject.transform);
        coinStore.coinsTextTransform = coinStore.coinsText.transform;
        Button3DSwapObject back = Add<Button3DSwapObject>("back", coinStoreObject.transform);
        back.defaultObject = Obj("backDefault", back.transform);
        back.pressedObject = Inactive(Obj("backPressed", back.transform));
        // Every coin store button gets the manager name "CoinStore" and every weapon store button
        // gets "WeaponStore", matching the store it belongs to.
        Setup3D(back, "CoinStore", 0.3f, store.Coins_Store_Close);
        coinStore.backButtonTransform = back.transform;
        // There is one kit button per CoinPack value, laid out 1.6 apart from x -3.2: kit 0 is at
        // -3.2 and kit 4 at 3.2.
        CoinPack[] packs = (CoinPack[])System.Enum.GetValues(typeof(CoinPack));
        CoinStoreKit[] kits = new CoinStoreKit[packs.Length];
        for (int i = 0; i < packs.Length; i++)
        {
            // pack is declared inside the loop, so each delegate captures its own copy. A delegate
            // capturing i would see the for loop's single variable, whose value is past the end
            // once the loop finishes.
            int pack = (int)packs[i];
            Button3DSwapSprite kitButton = Add<Button3DSwapSprite>("kit_" + packs[i], coinStoreObject.transform, -3.2f + 1.6f * i, -0.5f, -56.99f);
            kitButton.spriteRenderer = kitButton.gameObject.AddComponent<SpriteRenderer>();
            kitButton.defaultSprite = BlankSprite("kit");
            kitButton.pressedSprite = BlankSprite("kit_pressed");
            kitButton.spriteRenderer.sprite = kitButton.defaultSprite;
            Setup3D(kitButton, "CoinStore", 0.5f, delegate { billing.Purchase_CoinPack(pack); });
            kits[i] = kitButton.gameObject.AddComponent<CoinStoreKit>();
            kits[i].packAnimationComponent = MakeAnimation(kitButton.gameObject, MakeClip("jump", 0.4f));
        }
        // The five named kits read indexes 0 to 4, so CoinPack must have at least five values or
        // these lines throw.
        coinStore.smallestKit = kits[0];
        coinStore.smallKit = kits[1];
        coinStore.middleKit = kits[2];
        coinStore.bigKit = kits[3];
        coinStore.largeKit = kits[4];
        store.coinStoreComponent = coinStore;

        // weapon store: a sliding store of weapon products, seen by the store camera
        GameObject weaponStoreObject = Inactive(Obj("WeaponStore", root));
        WeaponStore weaponStore = weaponStoreObject.AddComponent<WeaponStore>();
        Button3DManager weaponManager = weaponStoreObject.AddComponent<Button3DManager>();
        weaponManager.buttons = new List<Button3D>();
        weaponManager.cameraForProjection = storeCamera;
        Button3DEmpty weaponBack = Add<Button3DEmpty>("back", weaponStoreObject.transform);
        Setup3D(weaponBack, "WeaponStore", 0.2f, store.Close_Weapon_Store);
        weaponStore.backButton = weaponBack.transform;
        // Pressing toCoins plays the button sound through pressingAction, while releasingAction
        // stays an empty event.
        Button3DActionSwap weaponCoins = Add<Button3DActionSwap>("toCoins", weaponStoreObject.transform, 2.6f, 1.4f, 0.82f);
        weaponCoins.pressingAction = new UnityEvent();
        weaponCoins.releasingAction = new UnityEvent();
        weaponCoins.pressingAction.AddListener(sound.Play_Button);
        Setup3D(weaponCoins, "WeaponStore", 0.2f, store.GoFromWeaponToCoinsStore);
        SlidingStore sliding = Add<SlidingStore>("SlidingStore", weaponStoreObject.transform, 0f, 0f, 1f);
        Button3DEmpty equip = Add<Button3DEmpty>("equip", weaponStoreObject.transform, 0f, -1.1f, 0.5f);
        Setup3D(equip, "WeaponStore", 0.2f, weaponStore.Equip);
        // The equip button is the only button here with eventOnTouch set.
        equip.eventOnTouch = true;
        // One product template is shared by all 32 sliding items; each item differs only by its
        // weapon name.
        StoreWeaponProduct product = Add<StoreWeaponProduct>("WeaponProduct", prefabs);
        product.weaponPivot = Obj("weaponPivot", product.transform).transform;
        product.bounds = new Vector2(1f, 1f);
        sliding.items = new SlidingStoreItem[Weapons.Length];
        for (int i = 0; i < Weapons.Length; i++)
        {
            sliding.items[i] = new SlidingStoreItem();
            sliding.items[i].name = Weapons[i];
            sliding.items[i].prefab = product.gameObject;
        }
        // Items sit 1.5 apart and slide at speed 10; the snap distance is 0.01 and a swipe must be
        // at least 0.1 long.
        sliding.ItemsDistance = 1.5f;
        sliding.ItemsSlidingSpeed = 10f;
        sliding.movingSnapDistance = 0.01f;
        sliding.minSwipeLength = 0.1f;
        weaponStore.slidingStore = sliding;
        store.weaponStoreComponent = weaponStore;
        store.WeaponSlidingStoreComponent = sliding;
        // The coin store is given the weapon sliding store, the same object held by the store and
        // the weapon store.
        coinStore.storeComponent = sliding;
    }

    /// <summary>
    /// Gives the button square bounds of size×size, marks it active and replaces someEvent with a
    /// new UnityEvent holding only this action. Any listener added to someEvent before this call is
    /// lost.
    /// </summary>
    static void Setup3D(Button3D button, string managerName, float size, UnityAction action)
    {
        button.managerName = managerName;
        button.bounds = new Vector2(size, size);
        button.isActive = true;
        button.someEvent = new UnityEvent();
        button.someEvent.AddListener(action);
    }

    /// <summary>
    /// Builds the one StoreItem template under Prefabs that the store uses for every hero.
    /// </summary>
    static GameObject BuildStoreItem(Store store, GameService gameService, Transform prefabs)
    {
        StoreItem item = Add<StoreItem>("StoreItem", prefabs);
        Transform t = item.transform;
        item.screenOfLevel = Add<SpriteRenderer>("screenOfLevel", t);
        item.spriteOfLock = Add<SpriteRenderer>("lock", t, 0f, 0f, -0.01f);
        // Play, buy for coins and accept share the spot (0, -1.5, -0.1); accept starts inactive.
        item.play = MakeButton("play", t, 0f, -1.5f, -0.1f, 1f, store.StartGameWithHero);
        item.buttonPlay = item.play.gameObject.AddComponent<SpriteRenderer>();
        item.playButtomAnimation = MakeAnimation(item.play.gameObject, MakeClip("pulse", 1f));
        item.coinsBuy = MakeButton("coinsBuy", t, 0f, -1.5f, -0.1f, 1f, store.Initialize_BuyForCoins);
        item.buttonCoinBuy = item.coinsBuy.gameObject.AddComponent<SpriteRenderer>();
        item.coinsPriseTextComponent = Add<TextMesh>("coinsPrice", item.coinsBuy.transform);
        // The cash buy button is a child of the coins buy button, 0.5 to its right, so it moves
        // and hides with it.
        item.cashBuy = MakeButton("cashBuy", item.coinsBuy.transform, 0.5f, 0f, 0f, 1f, store.Initialize_Buy_For_Cash);
        item.cashPriseTextComponent = Add<TextMesh>("cashPrice", item.cashBuy.transform);
        item.accept = MakeButton("accept", t, 0f, -1.5f, -0.1f, 1f, store.Initialize_AcceptPurchaseForCoins);
        item.acceptButtonAnimation = MakeAnimation(Inactive(item.accept.gameObject), MakeClip("accept_pulse", 1f));
        // The achievement button calls gameService.Achievements and starts inactive.
        item.achievementButton = MakeButton("achievementButton", t, 0f, 1.6f, -0.1f, 1f, gameService.Achievements);
        Inactive(item.achievementButton.gameObject);
        // Five rank markers step 0.2 from x -0.4, so rank 0 is at -0.4 and rank 4 at 0.4; all
        // start inactive.
        item.ranks = new StoreItemRank[5];
        for (int i = 0; i < item.ranks.Length; i++)
        {
            item.ranks[i] = Add<StoreItemRank>("rank_" + i, t, -0.4f + 0.2f * i, 1.3f, -0.1f);
            item.ranks[i].spriteRendererComponent = item.ranks[i].gameObject.AddComponent<SpriteRenderer>();
            Inactive(item.ranks[i].gameObject);
        }
        item.characterTransform = Obj("characterPoint", t, 0f, 0.3f, -0.2f).transform;
        item.shadow = Add<MeshRenderer>("shadow", t);
        Fill(item);
        return item.gameObject;
    }
}
