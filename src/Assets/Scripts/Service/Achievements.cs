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
            for (int r = storedRank + 1; r <= rank; r++)
                Collector.GameServiceComponent.Achievement_Rank(level_id, r);
            star = true;
        }

        GameData data = Collector.GameComponent.gameData;
        GameService service = Collector.GameServiceComponent;

        if (score >= karateKidScore && !data.achievement_karateKid)
        {
            data.achievement_karateKid = true;
            service.Achievement_Special_KarateKid();
            medal = true;
        }
        if (score >= superheroScore && !data.achievement_superhero)
        {
            data.achievement_superhero = true;
            service.Achievement_Special_SuperHero();
            medal = true;
        }
        if (score >= rushFighterScore && !data.achievement_rushFighter)
        {
            data.achievement_rushFighter = true;
            service.Achievement_Special_RushFighter();
            medal = true;
        }
        if (score >= alphaMaleScore && !data.achievement_alphaMale)
        {
            data.achievement_alphaMale = true;
            service.Achievement_Special_AlphaMale();
            medal = true;
        }
        if (score >= notAHumanScore && !data.achievement_notAHuman)
        {
            data.achievement_notAHuman = true;
            service.Achievement_Special_NotAHuman();
            medal = true;
        }
        if (score >= phenomenonScore && !data.achievement_phenomenon)
        {
            data.achievement_phenomenon = true;
            service.Achievement_Special_Phenomenon();
            medal = true;
        }

        if (star || medal)
        {
            Collector.GameplayComponent.Show_Achievement(star, medal);
        }
    }
}
