// The three small test scenes of the project (for TESTER_lightCycle, Test_StoreCharacters and
// TestingGooglePlay), built in code like GameScene.
using UnityEngine;
using static SceneKit;

public static class LightCycleTestScene
{
    public static void Build()
    {
        // A null parent makes each object a scene root, and the main flag tags this camera so
        // Camera.main finds it.
        MakeCamera("Camera", null, new Vector3(0f, 1f, -10f), 1f, true);
        TESTER_lightCycle tester = Add<TESTER_lightCycle>("Tester", null);
        tester.playerLightCycleComponent = GameScene.BuildLightCycle(null);
    }
}

public static class StoreCharactersTestScene
{
    public static void Build()
    {
        // Weapons are built under an inactive holder, so they stay inactive in the hierarchy while
        // they sit in the scene.
        Transform prefabs = Inactive(Obj("Prefabs", null)).transform;
        MakeCamera("Camera", null, new Vector3(0f, 1f, -10f), 1f, true);
        Weapon_Storage storage = Add<Weapon_Storage>("WeaponStorage", null);
        storage.weapons = GameScene.BuildWeapons(prefabs);
        Test_StoreCharacters tester = Add<Test_StoreCharacters>("Tester", null);
        tester.weaponStorage = storage;
        tester.weapon4 = "light_saber";
        // Three characters, one for each of the first three entries of GameScene.Heroes, spaced 2
        // units apart at x = -2, 0 and 2.
        tester.characters = new StoreCharacterAnimation[3];
        for (int i = 0; i < tester.characters.Length; i++)
        {
            tester.characters[i] = GameScene.BuildCharacter("Character_" + GameScene.Heroes[i], null);
            tester.characters[i].transform.position = new Vector3(-2f + 2f * i, 0f, 0f);
        }
    }
}

public static class GooglePlayTestScene
{
    public static void Build()
    {
        MakeCamera("Camera", null, new Vector3(0f, 0f, -10f), 1f, true);
        TestingGooglePlay screen = Add<TestingGooglePlay>("GooglePlayTest", null);
        // Texts and buttons are children of the screen object. The buttons stack 50 units apart
        // from y 100 down to -100, and each one is wired to one method of the screen.
        screen.statusText = UI<UnityEngine.UI.Text>("status", screen.transform);
        screen.messageText = UI<UnityEngine.UI.Text>("message", screen.transform);
        MakeUIButton("connect", screen.transform, 0f, 100f, screen.Connect);
        MakeUIButton("leaderboards", screen.transform, 0f, 50f, screen.Leaderboards);
        MakeUIButton("postScore", screen.transform, 0f, 0f, screen.PostScore);
        MakeUIButton("unlockAchievement", screen.transform, 0f, -50f, screen.UnlockAchievement);
        MakeUIButton("achievements", screen.transform, 0f, -100f, screen.Achievements);
    }
}
