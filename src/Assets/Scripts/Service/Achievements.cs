/*
 * Turns a round's score into rewards: a rank per level, which only ever rises and is reported to
 * the game service one rank at a time, and six one-time special achievements by score threshold.
 * Progress lives in the game component's data, and the gameplay screen is told when anything new
 * was earned. Start registers the component in Collector.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
    // score of a round that passes ranks 1..5 of a hero
    public int[] rankScores = { 10, 25, 50, 100, 200 };

    [Header("Special achievements")]
    public int karateKidScore = 50;
    public int superheroScore = 100;
    public int rushFighterScore = 200;
    public int alphaMaleScore = 300;
    public int notAHumanScore = 500;
    public int phenomenonScore = 1000;

    void Start()
    {
        Collector.AchievementsComponent = this;
    }

    public void Reward_Achievement(int level_id, int score)
    {
        bool star = false;
        bool medal = false;

        int rank = 0;
        // With ascending thresholds, rank is the count met: a score of 60 passes 10, 25 and 50 and
        // gives 3, while a score below 10 gives 0.
        for (int i = 0; i < rankScores.Length; i++)
        {
            if (score >= rankScores[i])
            {
                rank = i + 1;
            }
        }

        int storedRank = Collector.GameComponent.GameData_Rank_Read(level_id);
        if (rank > storedRank)
        {
            Collector.GameComponent.GameData_Rank_Write(level_id, rank);
            // Every rank between the stored one and the new one is reported, so a jump from 1 to 4
            // sends 2, 3 and 4.
            for (int r = storedRank + 1; r <= rank; r++)
                Collector.GameServiceComponent.Achievement_Rank(level_id, r);
            star = true;
        }

        GameData data = Collector.GameComponent.gameData;
        GameService service = Collector.GameServiceComponent;

        // |= is used instead of || so every line still runs after a medal is set; several
        // thresholds can unlock in one round.
        medal |= Unlock_Special(score >= karateKidScore, ref data.achievement_karateKid, service.Achievement_Special_KarateKid);
        medal |= Unlock_Special(score >= superheroScore, ref data.achievement_superhero, service.Achievement_Special_SuperHero);
        medal |= Unlock_Special(score >= rushFighterScore, ref data.achievement_rushFighter, service.Achievement_Special_RushFighter);
        medal |= Unlock_Special(score >= alphaMaleScore, ref data.achievement_alphaMale, service.Achievement_Special_AlphaMale);
        medal |= Unlock_Special(score >= notAHumanScore, ref data.achievement_notAHuman, service.Achievement_Special_NotAHuman);
        medal |= Unlock_Special(score >= phenomenonScore, ref data.achievement_phenomenon, service.Achievement_Special_Phenomenon);

        if (star || medal)
        {
            Collector.GameplayComponent.Show_Achievement(star, medal);
        }
    }

    // a special achievement unlocks once, the first time its score is reached
    static bool Unlock_Special(bool reached, ref bool unlocked, System.Action unlock)
    {
        // The flag is set by ref in the game data before the service call, so later rounds skip
        // it; the result says whether this call unlocked it.
        if (!reached || unlocked) return false;
        unlocked = true;
        unlock();
        return true;
    }
}
