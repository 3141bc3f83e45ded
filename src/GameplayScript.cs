using System;
using UnityEngine;

public class GameplayScript : MonoBehaviour
{
    public GameObject GameButtons;
    public GameObject LevelCompleteDialog;
    public static bool isGameStarted;

    public void HideGameButtons()
    {
        GameButtons.SetActive(false);
    }

    public void ShowGameButtons()
    {
        GameButtons.SetActive(true);
    }

    public void ShowGameComplete()
    {
        HideGameButtons();
        LevelCompleteDialog.SetActive(true);
        // In level mode the next level opens. totalLevels never drops and never passes the 20
        // levels that LevelSelectionScript has locks for.
        if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            int nextLevel = Math.Min(PlayerPrefs.GetInt("CurrentLevel") + 1, 20);
            if (nextLevel > PlayerPrefs.GetInt("totalLevels", 1))
            {
                PlayerPrefs.SetInt("totalLevels", nextLevel);
            }
        }
    }
}
