/*
 * Holds one static reference per game subsystem so any script can reach it as Collector.Name
 * without a scene lookup. Device.Start fills DeviceComponent with itself, and the other scripts
 * here read GameComponent, soundComponent, InfoServiceComponent and others. Each field stays null
 * until something assigns it.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public static Player playerComponent;
    public static Gameplay GameplayComponent;
    public static Game GameComponent;
    public static Store StoreComponent;
    public static UIProcess UIProcessComponent;
    public static Internet InternetComponent;
    public static ImageGenerator ImageGeneratorComponent;
    public static Device DeviceComponent;
    public static InfoService InfoServiceComponent;
    public static Sound soundComponent;
    public static AdsService adsServiceComponent;
    public static Achievements AchievementsComponent;
    public static GameService GameServiceComponent;
    public static CloudService CloudComponent;
    public static BillingService BillingComponent;
    public static AnaliticsService analiticsService;
    public static Region RegionComponent;
    public static Localization LocalizationComponent;
    public static Weapon_Storage weaponStorage;
    public static BonusService BonusComponent;
}
