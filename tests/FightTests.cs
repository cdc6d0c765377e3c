/*
 * Drives whole fight rounds through a Session and checks the game state and printed UI text
 * afterwards. Each test opens a Session in a using block and issues scripted commands through Do,
 * such as taps, keys and waits. It also uses shortcuts such as Fight, Punch and Die, then reads
 * game objects through the Collector properties below. Waits space the steps so that timed effects
 * have run before each check. The last test drives the bonus planner directly instead of playing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    /// <summary>
    /// Both properties read Collector on every access, so they return the objects of the Session
    /// now running rather than ones kept from an earlier test.
    /// </summary>
    static Gameplay Gameplay => Collector.GameplayComponent;
    static Player Player => Collector.playerComponent;

    [Fact]
    public void Play_fades_to_the_hero_level_and_taps_on_the_swinging_side_kill_while_the_wrong_side_kills_the_player()
    {
        using (Session s = new Session())
        {
            // The first wait gives the start screen time before play is tapped, and the half
            // second after it lets the hero level appear.
            s.NoBonuses().Do("wait 5", "tap play", "wait 0.5");
            Assert.True(Gameplay.playerBridgeSkin.activeSelf);
            Assert.Contains(EngineHost.AllObjects(), go => go.name == "Level_Bridge(Clone)");
            Assert.Equal(InputState.Gameplay, Collector.GameComponent.input.state);
            // The fight text blinks: its enabled flag is sampled here and must have flipped 0.1
            // seconds later.
            bool fightShown = Gameplay.UIFightText.enabled;
            s.Do("wait 0.1");
            Assert.NotEqual(fightShown, Gameplay.UIFightText.enabled);

            for (int i = 0; i < 5; i++)
            {
                // The one enemy playing a Swing animation must stand at the x sign opposite to the
                // direction, for example direction 1 with the swinging enemy at negative x. Single
                // fails if no enemy or two enemies swing.
                int direction = Gameplay.Get_Enemies_Nearest_Direction();
                GameObject swinging = EngineHost.AllObjects().Single(go => go.name == "Enemy_Bridge(Clone)" && go.activeInHierarchy
                    && go.GetComponent<Animation>().Cast<AnimationState>().Any(state => state.name.Contains("Swing") && go.GetComponent<Animation>().IsPlaying(state.name)));
                Assert.Equal(-direction, Math.Sign(swinging.transform.position.x));
                // A tap at x 400 answers direction 1 and a tap at x 1500 answers the other side.
                // Five right taps must give a score of exactly 5, printed by the score text.
                s.Do(direction == 1 ? "tap 400 300" : "tap 1500 300");
            }
            Assert.Equal(5, Gameplay.score);
            Assert.True(s.Shown("score: 5"));

            // This picks the key for the side that the tap above would not choose, D for direction
            // 1 and A otherwise. After a second the round must be over at 5 points with input on
            // the results.
            s.Do(Gameplay.Get_Enemies_Nearest_Direction() == 1 ? "key D" : "key A", "wait 1");
            Assert.True(Gameplay.isRebriefing);
            Assert.True(s.Shown("roundScore: 5"));
            Assert.Equal(InputState.Rebriefing, Collector.GameComponent.input.state);
        }
    }

    [Fact]
    public void Debug_keys_I_and_O_add_10_and_100_points()
    {
        using (Session s = new Session())
        {
            s.Fight().Do("key I");
            Assert.Equal(10, Gameplay.score);
            s.Do("key O");
            Assert.Equal(110, Gameplay.score);
        }
    }

    [Fact]
    public void Pause_stops_the_fight_switches_sound_and_music_and_resumes()
    {
        using (Session s = new Session())
        {
            // One kill comes first because adrenaline drains only after the first kill. Pausing
            // must then hold the bar, so its x scale is unchanged after 3 seconds and the round is
            // not over.
            s.Fight().Punch(1).Do("tap pause");
            Assert.True(Gameplay.uiPauseWindowPivot.activeInHierarchy);
            Assert.False(Player.enabled);
            float adrenalin = Player.adrenalinPivot.transform.localScale.x;
            s.Do("wait 3");
            Assert.False(Gameplay.isRebriefing);
            Assert.Equal(adrenalin, Player.adrenalinPivot.transform.localScale.x);

            // Each toggle flips a saved setting and swaps its button sprite. It also mutes the
            // character audio or hides the music object.
            s.Do("tap sound", "tap music");
            Assert.False(Session.Data.isSoundEnabled);
            Assert.False(Session.Data.isMusicEnabled);
            Assert.Equal("sound_off", Gameplay.soundButtonSprite.sprite.name);
            Assert.Equal("music_off", Gameplay.musicButtonSprite.sprite.name);
            Assert.True(Collector.soundComponent.audioSourceCharacterComponent.mute);
            Assert.False(Collector.soundComponent.musicObject.activeSelf);

            s.Do("tap resume");
            Assert.False(Gameplay.uiPauseWindowPivot.activeInHierarchy);
            Assert.True(Player.enabled);
            // The settings must survive into a new Session opened on the same data directory,
            // where music is still off after a second.
            s.Die();
            string dir = s.DataDir;
            using (Session again = new Session(dataDir: dir))
            {
                Assert.False(Session.Data.isSoundEnabled);
                again.Do("wait 1");
                Assert.False(Collector.soundComponent.musicObject.activeSelf);
            }
        }
    }

    [Fact]
    public void Adrenaline_drains_only_after_the_first_kill_and_its_end_kills_the_player()
    {
        using (Session s = new Session())
        {
            // Ten seconds without a kill do not end the round. After the first kill the player is
            // alive at 2 seconds but dead by 4, and the adrenalin text shows 0.2.
            s.Fight().Do("wait 10");
            Assert.False(Gameplay.isRebriefing);
            s.Punch(1).Do("wait 2");
            Assert.False(Gameplay.isRebriefing);
            s.Do("wait 2");
            Assert.True(Gameplay.isRebriefing);
            Assert.True(s.Shown("adrenalin:0.2"));
        }
    }

    [Fact]
    public void Difficulty_rises_every_20_kills_on_a_flattening_curve_unless_adrenalineless()
    {
        using (Session s = new Session())
        {
            // Difficulty starts at 0.2 and steps up at each 20th kill, each step 0.97 of the one
            // before. Kill 20 gives 0.2135, and kill 40 adds 0.0135 times 0.97 = 0.013095, about
            // 0.2266, compared to 4 decimals.
            s.NoBonuses().Fight().Punch(19);
            Assert.Equal(0.2f, Player.GetDifficulty(), 4);
            s.Punch(1);
            Assert.Equal(0.2135f, Player.GetDifficulty(), 4);
            s.Punch(20);
            Assert.Equal(0.2135f + 0.0135f * 0.97f, Player.GetDifficulty(), 4);

            // With isConstantDifficulty set, the next 20 kills leave the value where it was.
            Player.isConstantDifficulty = true;
            s.Punch(20);
            Assert.Equal(0.2135f + 0.0135f * 0.97f, Player.GetDifficulty(), 4);
        }
    }

    [Fact]
    public void Two_coins_come_at_the_random_kill_count_between_10_and_20()
    {
        using (Session s = new Session())
        {
            s.NoBonuses().Fight();
            // The kill count for the next coins lies between 10 and 20. One kill short changes
            // nothing; the kill that reaches the limit adds 2 coins and shows a flying coin, and
            // the new limit lies in the same range.
            int limit = Player.rules.limitOfGettingCoin;
            Assert.InRange(limit, 10, 20);
            int coins = Session.Data.coins;
            s.Punch(limit - 1);
            Assert.Equal(coins, Session.Data.coins);
            s.Punch(1);
            Assert.Equal(coins + 2, Session.Data.coins);
            Assert.True(Gameplay.flyingCoin.gameObject.activeSelf);
            Assert.InRange(Player.rules.limitOfGettingCoin, 10, 20);
        }
    }

    [Fact]
    public void Bonus_enemies_wear_a_ring_and_give_stamina_combo_or_freeze()
    {
        using (Session s = new Session())
        {
            // The planner is set to one bonus per wake and 100 per round. Generate rebuilds the
            // plan before the fight, so a ring object whose name ends in Cycle must be active.
            BonusService bonus = EngineHost.FindAll<BonusService>().First();
            bonus.minimalInterval = 1;
            bonus.maximalInterval = 1;
            bonus.bonusesPerRound = 100;
            bonus.Generate();
            s.Fight();
            Assert.Contains(EngineHost.AllObjects(), go => go.name.EndsWith("Cycle") && go.activeInHierarchy);
            // Up to 60 kills are tried until all three bonus names have been printed. The
            // 3.5-second wait after each kill lets a bonus effect wear off before the next one.
            for (int kills = 0; kills < 60 && !(s.Shown("Bonus Stamina Up") && s.Shown("Bonus Combo") && s.Shown("Bonus Stamina Freeze")); kills++)
            {
                s.Punch(1);
                // An active frozen line may only appear once the freeze bonus has been shown.
                if (Player.frozenAdrenalinLine.activeSelf)
                {
                    Assert.True(s.Shown("Bonus Stamina Freeze"));
                }
                // Pause disabled with the light cycle showing is taken as a running combo. The
                // score must rise within 2 seconds with no taps, and 3 more seconds let the combo
                // end.
                if (Player.IsPauseDisabled() && Player.playerLightCycle.animationComponent.gameObject.activeSelf)
                {
                    int score = Gameplay.score;
                    s.Do("wait 2");
                    Assert.True(Gameplay.score > score);
                    s.Do("wait 3");
                }
                s.Do("wait 3.5");
            }
            Assert.True(s.Shown("Bonus Stamina Up"));
            Assert.True(s.Shown("Bonus Combo"));
            Assert.True(s.Shown("Bonus Stamina Freeze"));
        }
    }

    [Fact]
    public void Bonus_plan_gives_a_bonus_only_at_its_planned_wakes()
    {
        using (Session s = new Session())
        {
            // A tenth of a second lets the scene start before the planner is taken from Collector.
            s.Do("wait 0.1");
            BonusService bonus = Collector.BonusComponent;
            bonus.minimalInterval = 3;
            bonus.maximalInterval = 3;
            bonus.bonusesPerRound = 2;
            bonus.Generate();
            // With an interval of 3 and two bonuses per round, calls 3 and 6 (indexes 2 and 5)
            // return a bonus index from 0 to 2, and every other call returns -1. That includes
            // index 8, the third wake, because the two bonuses are used up.
            int[] results = Enumerable.Range(0, 9).Select(i => bonus.Evaluate()).ToArray();
            Assert.All(new[] { 0, 1, 3, 4, 6, 7, 8 }, i => Assert.Equal(-1, results[i]));
            Assert.InRange(results[2], 0, 2);
            Assert.InRange(results[5], 0, 2);
            // Generate starts a fresh plan, so the first call after it is again -1.
            bonus.Generate();
            Assert.Equal(-1, bonus.Evaluate());
        }
    }
}
