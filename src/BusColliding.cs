using UnityEngine;

/// <summary>
/// On the player's bus. Reaching a route point pauses the game with the save prompt, or wins the level
/// at the final point; a point made solid by SaveCheckNo only moves the route on. Touching the free-roam
/// coin collects it, and hitting anything else solid damages the bus.
/// </summary>
public class BusColliding : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        GameplayManager gameplay = GameplayManager.GamePlayRef;
        CheckPointIndex point = other.gameObject.GetComponent<CheckPointIndex>();
        if (point != null)
        {
            if (IsFinal(point))
            {
                Win();
            }
            else
            {
                gameplay.HittedCheckpoint = other.gameObject;
                Time.timeScale = 0;
                gameplay.SaveCheckPoint_Screen.SetActive(true);
            }
        }
        else if (other.gameObject.CompareTag("Coin"))
        {
            gameplay.CollectedCoins++;
            AudioManager.instance.PlayCoinSound();
            Destroy(other.gameObject);
            gameplay.RandomCoinSpawn();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        GameplayManager gameplay = GameplayManager.GamePlayRef;
        CheckPointIndex point = collision.gameObject.GetComponent<CheckPointIndex>();
        if (point == null)
        {
            gameplay.VehicleDamage();
        }
        else if (IsFinal(point))
        {
            Win();
        }
        else
        {
            gameplay.HittedCheckpoint = collision.gameObject;
            gameplay.SaveCheckNo();
        }
    }

    bool IsFinal(CheckPointIndex point)
    {
        return point.CheckPoint_Index == GameplayManager.GamePlayRef.LevelDefiner[AllScreens.SelectedLevelNo].Point.Length - 1;
    }

    // Stops the level's timer, scores the level, shows the win screen, marks it won (win index
    // SelectedLevelNo - 2) and unlocks the next; the saved checkpoint and time go back to 0 for a fresh start.
    void Win()
    {
        GameplayManager gameplay = GameplayManager.GamePlayRef;
        gameplay.StopAllCoroutines();
        gameplay.Stars_Score();
        gameplay.Win_Screen.SetActive(true);
        GameConstants.SetLevelWinStatus(AllScreens.SelectedLevelNo - 2, true);
        AllScreens.AllScreenRef.SetlevelUnlockAfterWin();
        gameplay.SaveCheckPoint(0);
        GameConstants.SetLevelSavedTime(AllScreens.SelectedLevelNo, 0);
    }
}
