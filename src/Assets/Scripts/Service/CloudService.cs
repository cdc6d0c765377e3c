/*
 * Writes parts of the game data to GoogleCloudSave under fixed keys: coins, high score, and ranks
 * and purchases as comma-joined lists. Clear_Cloud_Data empties it.
 */
using UnityEngine;

public class CloudService : MonoBehaviour
{
    void Start()
    {
        Collector.CloudComponent = this;
    }

    public void Write_Coins()
    {
        GoogleCloudSave.Write("coins", Collector.GameComponent.gameData.coins.ToString());
    }

    public void Write_Highscore()
    {
        GoogleCloudSave.Write("highscore", Collector.GameComponent.gameData.hightScore.ToString());
    }

    public void Write_Ranks()
    {
        // For ranks {3, 0, 5}, the stored text is "3,0,5".
        GoogleCloudSave.Write("ranks", string.Join(",", Collector.GameComponent.gameData.ranks));
    }

    public void Write_Purchases()
    {
        GoogleCloudSave.Write("purchases", string.Join(",", Collector.GameComponent.gameData.purchasingItem));
    }

    public void Clear_Cloud_Data()
    {
        GoogleCloudSave.Clear();
    }
}
