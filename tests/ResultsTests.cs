using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using UnityEngine;
using Xunit;

public class ResultsTests
{
    static Gameplay Gameplay => Collector.GameplayComponent;
    static Rebriefing Rebriefing => Collector.GameplayComponent.rebriefing;
    /// <summary>
    /// Tests read its submitted scores, unlocked achievements and shown screens to see what the
    /// game sent to Google Play.
    /// </summary>
    static GooglePlayManager GooglePlay => GooglePlayManager.Instance;

    // the round lasted long enough not to be taken for a cheat (the game measures it with DateTime.Now)
    static void HumanPace() => Gameplay.timeOfRoundStart = DateTime.Now.AddMinutes(-5);

    [Fact]
    public void Results_show_the_new_record_post_it_reward_rank_and_trophy_and_send_round_analytics()
    {
        using (Session s = new Session())
        {
            s.NoBonuses().Fight().Punch(12);
            HumanPace();
            s.Die();
            Assert.True(s.Shown("roundScore: 12"));
            Assert.True(s.Shown("newRecord: <12>"));
            Assert.Equal(12, Session.Data.hightScore);
            Assert.Equal(12, GooglePlay.SubmittedScores["leaderboard_rush_fight"]);
            Assert.Equal("12", GoogleCloudSave.Data["highscore"]);
            Assert.Equal(1, Session.Data.ranks[0]);
            Assert.Contains("achievement_volunteer", GooglePlay.UnlockedAchievements);
            Assert.True(Rebriefing.AchievementIcon.activeSelf);
            Assert.Equal(12, (int)UnityEngine.Analytics.Analytics.Events.Single(e => e.Name == "Round_Results").Data["score"]);

            // A better second round of 15 is a new record that shows the cup icon but no
            // achievement icon.
            s.Do("tap replay", "wait 0.5").Punch(15);
            HumanPace();
            s.Die();
            Assert.True(s.Shown("newRecord: <15>"));
            Assert.False(Rebriefing.AchievementIcon.activeSelf);
            Assert.True(Rebriefing.KubokIcon.activeSelf);

            // A round of 3 prints the record line without the new-record form, hides the cup and
            // keeps 15 saved.
            s.Do("tap replay", "wait 0.5").Punch(3);
            HumanPace();
            s.Die();
            Assert.True(s.Shown("record: <15>"));
            Assert.False(Rebriefing.KubokIcon.activeSelf);
            Assert.Equal(15, Session.Data.hightScore);
        }
    }

    [Fact]
    public void Ranks_are_written_only_upwards_and_special_achievements_unlock_once_with_the_medal()
    {
        using (Session s = new Session())
        {
            // Key O's 100 points reach rank 4 in one round, and the four rank achievements unlock
            // in rank order. The karate kid and superhero specials unlock with them, but rush
            // fighter does not. The big achievement icon appears 3 seconds later.
            s.Fight().Do("key O");
            HumanPace();
            s.Die();
            Assert.Equal(4, Session.Data.ranks[0]);
            Assert.Equal(new[] { "achievement_volunteer", "achievement_office_rat", "achievement_principal", "achievement_mayor" },
                GooglePlay.UnlockedAchievements.Where(a => !a.Contains("kid") && !a.Contains("superhero")));
            Assert.True(Session.Data.achievement_karateKid && Session.Data.achievement_superhero);
            Assert.False(Session.Data.achievement_rushFighter);
            Assert.Contains("achievement_karate_kid", GooglePlay.UnlockedAchievements);
            Assert.Contains("achievement_superhero", GooglePlay.UnlockedAchievements);
            Assert.True(Rebriefing.AchievementIcon.activeSelf);
            s.Do("wait 3");
            Assert.True(Rebriefing.BigAchievementIcon.activeSelf);

            // The list is cleared so the next 100-point round can show that nothing unlocks again
            // and neither icon appears.
            GooglePlay.UnlockedAchievements.Clear();
            s.Do("tap replay", "wait 0.5", "key O");
            HumanPace();
            s.Die();
            Assert.Empty(GooglePlay.UnlockedAchievements);
            Assert.False(Rebriefing.AchievementIcon.activeSelf || Rebriefing.BigAchievementIcon.activeSelf);
            // Rewarding 11 points directly, which earned rank 1 in the first round of the test
            // above, must leave the saved rank at 4.
            Collector.AchievementsComponent.Reward_Achievement(0, 11);
            Assert.Equal(4, Session.Data.ranks[0]);
        }
    }

    [Fact]
    public void The_due_present_opens_and_gives_coins_until_empty_then_the_time_to_the_next_counts_down()
    {
        using (Session s = new Session())
        {
            // The present is checked after two finished rounds. The first tap opens it and 21 more
            // taps drain it. The total gain of 20 portions of 15 coins, 300 in all, shows the box
            // stops paying once empty.
            s.NoBonuses().Fight().Punch(1);
            HumanPace();
            s.Die().Do("tap replay", "wait 0.5").Punch(1);
            HumanPace();
            s.Die();
            Assert.True(Rebriefing.prizeAnimation.gameObject.activeSelf);
            int coins = Session.Data.coins;
            s.Do("tap prize");
            Assert.True(Session.Data.isPresentAwarded);
            for (int i = 0; i < 21; i++) s.Do("tap prize");
            Assert.Equal(coins + 20 * 15, Session.Data.coins);
            Assert.False(Rebriefing.coinsInBox.activeSelf);

            // With the present taken, the next results show a countdown instead, starting just
            // under six hours at 05:59. Its printed text is expected within 2 seconds.
            s.Do("tap replay", "wait 0.5").Punch(1);
            HumanPace();
            s.Die();
            Assert.False(Rebriefing.prizeAnimation.gameObject.activeSelf);
            Assert.True(Rebriefing.timeForPrizeText.gameObject.activeSelf);
            Assert.StartsWith("05:59:", Rebriefing.timeForPrizeText.text);
            s.Do("wait 2");
            Assert.True(s.Shown("timeForPrize: 05:59:"));
        }
    }

    [Fact]
    public void The_video_button_plays_a_rewarded_video_and_counts_the_coins_in()
    {
        using (Session s = new Session())
        {
            // The tap pattern, the typed Ads and closing the console all run before play. The
            // round then ends after 3 seconds with the video button showing.
            s.Do("wait 5", "tap A", "tap A", "tap B", "tap B", "tap A", "tap B", "tap A", "tap B", "type Ads", "tap closeConsole");
            s.Do("tap play", "wait 3").Die();
            Assert.True(Rebriefing.videoButton.activeInHierarchy);
            int coins = Session.Data.coins;
            s.Do("tap video");
            Assert.Contains("rewardedVideo", UnityEngine.Advertisements.Advertisement.Shown);
            s.Do("wait 3");
            Assert.Equal(coins + 25, Session.Data.coins);
        }
    }

    [Fact]
    public void The_no_ads_offer_opens_fails_unpaid_and_when_paid_removes_ads_and_gives_coins()
    {
        using (Session s = new Session())
        {
            // The offer button and its price text appear on the results. Opening the popup moves
            // input to the dialog state, and closing it returns input to the results.
            s.Fight().Die();
            Assert.True(Rebriefing.noAdsButtonPivot.activeInHierarchy);
            Assert.True(s.Shown("noAdsPrice: !$1.99"));
            s.Do("tap noAds");
            Assert.True(Rebriefing.noAdsPopupAnimationComponent.gameObject.activeSelf);
            Assert.Equal(InputState.NoAdsDialog, Collector.GameComponent.input.state);
            s.Do("tap close");
            Assert.False(Rebriefing.noAdsPopupAnimationComponent.gameObject.activeSelf);
            Assert.Equal(InputState.Rebriefing, Collector.GameComponent.input.state);

            s.Do("tap noAds", "tap buy");
            Assert.True(s.Shown("informerText: Purchase failed"));
            Assert.False(Session.Data.isAdsPurchased);
            GoogleBilling.AnswerPaid(true);
            int coins = Session.Data.coins;
            s.Do("tap buy", "wait 1");
            Assert.True(Session.Data.isAdsPurchased);
            Assert.Equal(coins + 1000, Session.Data.coins);
            Assert.False(Rebriefing.noAdsPopupAnimationComponent.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Rate_us_comes_on_a_new_record_after_the_first_launch_accept_opens_the_page_and_decline_asks_later()
    {
        // Four Sessions share one data directory, so each is another launch of the same saved
        // game.
        string dir;
        using (Session first = new Session())
        {
            first.NoBonuses().Fight().Punch(2);
            HumanPace();
            first.Die();
            // A record in the first launch brings no rate prompt.
            Assert.False(Rebriefing.rate_accept.gameObject.activeSelf);
            dir = first.DataDir;
        }
        using (Session second = new Session(dataDir: dir))
        {
            second.NoBonuses().Fight().Punch(3);
            HumanPace();
            second.Die();
            // In the second launch a record shows the prompt and hides replay until it is
            // answered. Declining stores launches + 1 in rateLaunch and brings replay back, and
            // another record in the same launch gets no prompt.
            Assert.True(Rebriefing.rate_accept.gameObject.activeSelf);
            Assert.False(Rebriefing.replayButton.gameObject.activeSelf);
            second.Do("tap rateDecline");
            Assert.Equal(Session.Data.launches + 1, Session.Data.rateLaunch);
            Assert.True(Rebriefing.replayButton.gameObject.activeSelf);
            second.Do("tap replay", "wait 0.5").Punch(4);
            HumanPace();
            second.Die();
            Assert.False(Rebriefing.rate_accept.gameObject.activeSelf);
        }
        using (Session third = new Session(dataDir: dir))
        {
            // The third launch still shows no prompt. It comes back in the fourth, where accepting
            // opens the store page and marks the app rated.
            third.NoBonuses().Fight().Punch(5);
            HumanPace();
            third.Die();
            Assert.False(Rebriefing.rate_accept.gameObject.activeSelf);
        }
        using (Session fourth = new Session(dataDir: dir))
        {
            fourth.NoBonuses().Fight().Punch(6);
            HumanPace();
            fourth.Die().Do("tap rateAccept");
            Assert.Contains("https://play.google.com/store/apps/details?id=com.example.game", AndroidNativeUtility.OpenedPages);
            Assert.True(Session.Data.isAppRated);
        }
    }

    [Fact]
    public void An_interstitial_follows_a_death_once_its_fight_time_passed_and_replay_waits_for_it()
    {
        using (Session s = new Session())
        {
            // After 125 seconds of fight, a death shows the interstitial under the placement id
            // video. Its black screen keeps replay inactive until tapped.
            s.Fight().Do("wait 125").Die();
            Assert.Contains("video", UnityEngine.Advertisements.Advertisement.Shown);
            Assert.True(Rebriefing.ads_black_screen.gameObject.activeSelf);
            Assert.True(Rebriefing.replayButton.isInactive);
            s.Do("tap adsBlackScreen", "wait 0.5");
            Assert.False(Rebriefing.replayButton.isInactive);
            Assert.False(Rebriefing.ads_black_screen.gameObject.activeSelf);

            // The list is cleared so a death after one second of the new round can be shown to
            // bring no interstitial.
            UnityEngine.Advertisements.Advertisement.Shown.Clear();
            s.Do("tap replay", "wait 1").Die();
            Assert.Empty(UnityEngine.Advertisements.Advertisement.Shown);
        }
    }

    [Fact]
    public void Ad_timers_count_only_fight_time_and_no_ads_stops_interstitials()
    {
        using (Session s = new Session())
        {
            AdsService ads = EngineHost.FindAll<AdsService>().First();
            // With a 30-second video interval, 20 seconds of fight and 60 more on the results do
            // not make the video due. Twelve more seconds of fight, 32 in all, do.
            ads.intervalOf_Video_Ads = TimeSpan.FromSeconds(30);
            s.Fight().Do("wait 20").Die().Do("wait 60");
            Assert.False(ads.Check_Timer_For_Video());
            s.Do("tap replay", "wait 12");
            Assert.True(ads.Check_Timer_For_Video());

            // With ads bought and a zero interstitial interval, the timer reports due, yet no
            // interstitial is shown.
            Session.Data.isAdsPurchased = true;
            ads.intervalOf_Interstitial_Ads = TimeSpan.Zero;
            s.Die();
            Assert.DoesNotContain("video", UnityEngine.Advertisements.Advertisement.Shown);
            Assert.True(ads.Check_Timer_For_Interstitial());
        }
    }

    [Fact]
    public void Share_buttons_open_share_the_score_image_and_count_posts_for_the_achievements()
    {
        using (Session s = new Session())
        {
            // The share panel opens with its buttons. The three share taps record the package
            // patterns empty, insta and twi in that order, each with a 720-pixel-wide image.
            // Minimize then brings the share button back.
            s.NoBonuses().Fight().Punch(2).Die().Do("tap share", "wait 0.2");
            Assert.True(Rebriefing.nativeShareButton.gameObject.activeSelf);
            Assert.True(Rebriefing.android_share_twitter.gameObject.activeSelf);
            s.Do("tap nativeShare", "tap instagram", "tap twitter");
            Assert.Equal(new[] { "", "insta", "twi" }, AndroidSocialGate.Shares.Select(p => p.packageNamePattern));
            Assert.All(AndroidSocialGate.Shares, p => Assert.Equal(720, p.imageWidth));
            s.Do("tap shareMinimize", "wait 0.2");
            Assert.False(Rebriefing.nativeShareButton.gameObject.activeSelf);
            Assert.True(Rebriefing.shareButton.gameObject.activeSelf);

            // Port 1 on the local host is expected to have no listener, so the Facebook post fails
            // its connection check yet still unlocks the publisher achievement.
            Collector.InternetComponent.address = "http://127.0.0.1:1/";
            s.Do("tap facebook");
            Assert.True(s.Shown("errorText: Connection Failed"));
            Assert.Contains("achievement_publisher", GooglePlay.UnlockedAchievements);
            s.Do("wait 1.5");

            using (HttpListener server = new HttpListener())
            {
                // The port follows the process id, from 18000 to 18999, for example 18321 for
                // process 4321, so test runs in separate processes are unlikely to pick the same
                // one.
                int port = 18000 + Environment.ProcessId % 1000;
                server.Prefixes.Add("http://127.0.0.1:" + port + "/");
                server.Start();
                Thread answer = new Thread(() =>
                {
                    // GetContext blocks until a request arrives. After Stop, IsListening turns
                    // false and the loop ends, and the catch absorbs a listener exception raised
                    // while it shuts down.
                    while (server.IsListening)
                    {
                        try
                        {
                            HttpListenerContext context = server.GetContext();
                            // Every request gets the same small page. With it the connection check
                            // is expected to succeed, printing its success line and leaving the
                            // processing screen hidden.
                            byte[] page = System.Text.Encoding.UTF8.GetBytes("<html>schema.org/WebPage</html>");
                            context.Response.OutputStream.Write(page, 0, page.Length);
                            context.Response.Close();
                        }
                        catch (HttpListenerException) { }
                    }
                });
                // As a background thread it does not keep the process alive if the loop is still
                // blocked when the test ends.
                answer.IsBackground = true;
                answer.Start();
                Collector.InternetComponent.address = "http://127.0.0.1:" + port + "/";
                // Earlier error lines are counted first, so the check below can require that none
                // was added.
                int errors = EngineHost.Output.Count(l => l.Contains("Connection Failed"));
                // Posts 2 to 10 bring the total to ten, and the military reporter achievement is
                // expected after them.
                for (int post = 2; post <= 10; post++) s.Do("tap facebook", "wait 0.1");
                Assert.Equal(errors, EngineHost.Output.Count(l => l.Contains("Connection Failed")));
                Assert.True(s.Shown("Checking connection success!"));
                Assert.False(Collector.UIProcessComponent.ProcessingScreen.gameObject.activeSelf);
                Assert.Contains("achievement_military_reporter", GooglePlay.UnlockedAchievements);
                server.Stop();
            }
        }
    }

    [Fact]
    public void Replay_starts_a_new_round_and_the_results_lead_back_to_the_hero_weapon_and_coin_stores()
    {
        using (Session s = new Session())
        {
            // Replay starts a round at score 0 with gameplay input. The store, weapons and coins
            // buttons each leave the results for their store and hide the gameplay object.
            s.NoBonuses().Fight().Punch(2).Die().Do("tap replay", "wait 0.5");
            Assert.False(Gameplay.isRebriefing);
            Assert.Equal(0, Gameplay.score);
            Assert.Equal(InputState.Gameplay, Collector.GameComponent.input.state);
            s.Die().Do("tap store", "wait 1");
            Assert.False(Gameplay.gameObject.activeSelf);
            Assert.True(Collector.StoreComponent.gameObject.activeSelf);
            Assert.Equal(InputState.Store, Collector.GameComponent.input.state);

            s.Do("tap play", "wait 2").Die().Do("tap weapons", "wait 1");
            Assert.True(Collector.StoreComponent.weaponStoreComponent.gameObject.activeInHierarchy);
            s.Do("tap back", "tap play", "wait 2").Die().Do("tap coins", "wait 1");
            Assert.True(Collector.StoreComponent.coinStoreComponent.gameObject.activeInHierarchy);
            Assert.False(Gameplay.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Leaderboards_show_Google_Play_and_the_local_panel_sorted_with_the_player_highlighted()
    {
        using (Session s = new Session())
        {
            // The leaderboard button opens the Google Play board and the local panel. The first
            // row is expected to show rank 3, and the fourth row is the player's, drawn in the
            // highlight colour 90, 156, 37 at alpha 145.
            s.Fight().Die().Do("tap leaderboard", "wait 1");
            Assert.Contains("leaderboard:leaderboard_rush_fight", GooglePlay.ShownScreens);
            Leaderboard panel = Gameplay.leaderboardComponent;
            Assert.True(panel.gameObject.activeSelf);
            Assert.Equal("Evil Quillmarsh", panel.items[0].itemName.text);
            Assert.Equal("3", panel.items[0].rank.text);
            Assert.Equal("Tomas Reyhill", panel.items[3].itemName.text);
            Assert.Equal(new Color32(90, 156, 37, 145), (Color32)panel.items[3].line.color);
            // The down arrow changes the rows, and exit hides the panel and returns input to the
            // results.
            s.Do("key DownArrow");
            Assert.Equal("Quillmarsh", panel.items[0].itemName.text);
            s.Do("tap exit");
            Assert.False(panel.gameObject.activeSelf);
            Assert.Equal(InputState.Rebriefing, Collector.GameComponent.input.state);
        }
    }
}
