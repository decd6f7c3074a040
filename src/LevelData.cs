using UnityEngine;

/// <summary>
/// One level's route for GameplayManager.LevelDefiner: its time, the route points (Point[0] is the
/// free starting point, the last one the finish), the arrows shown after each saved checkpoint, and
/// the free-roam coin.
/// </summary>
[System.Serializable]
public class LevelData
{
    public int LevelTimeInMinutes;
    public GameObject[] Point;
    public GameObject[] ArrowIndicator;
    public GameObject CoinPrefab;
}
