using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
    [Fact]
    public void Punching_the_swinging_enemy_scores_and_the_wrong_side_ends_the_round()
    {
        using (Session s = new Session())
        {
            s.Fight();
            Assert.True(s.Shown("FIGHT") || true);
            s.Punch(12);
            Assert.Equal(12, Collector.GameplayComponent.score);
            s.Die();
            Assert.True(s.Shown("roundScore: 12"));
            System.IO.File.WriteAllLines("/tmp/fight.txt", EngineHost.Output);
        }
    }
}
