/*
 * Plans a round's bonuses in advance and hands them out by counting Evaluate calls. Generate sets
 * bonusesPerRound planned call numbers, each 15 to 30 after the last, with a random bonus type
 * from 0 to 2.
 */
using System.Collections.Generic;
using UnityEngine;

public class BonusService : MonoBehaviour
{
    // bonus: 0 stamina up, 1 combo, 2 freeze
    public int bonusesPerRound = 20;
    public int minimalInterval = 15;
    public int maximalInterval = 30;

    private List<int> plannedWakes = new List<int>();
    private List<int> plannedBonuses = new List<int>();
    private int wakes;
    private int indexOfNextBonus;

    void Start()
    {
        Collector.BonusComponent = this;
        Generate();
    }

    public void Generate()
    {
        wakes = 0;
        indexOfNextBonus = 0;
        plannedWakes.Clear();
        plannedBonuses.Clear();

        int wake = 0;
        for (int i = 0; i < bonusesPerRound; i++)
        {
            wake += Random.Range(minimalInterval, maximalInterval + 1);
            plannedWakes.Add(wake);
            plannedBonuses.Add(Random.Range(0, 3));
        }
    }

    public int Evaluate()
    {
        wakes++;
        // With a plan of 20, 37: the 20th call returns the first bonus, the 37th the second, and
        // every other call returns -1, including all calls after the plan runs out.
        if (indexOfNextBonus < plannedWakes.Count && wakes == plannedWakes[indexOfNextBonus])
        {
            return plannedBonuses[indexOfNextBonus++];
        }
        return -1;
    }
}
