/*
 * Level buttons store CurrentLevel as the zero-based index plus one, show the Loading image found
 * by name, and load the environment selection scene. Back shows an interstitial and returns to the
 * main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionScriptScroll : MonoBehaviour
{

    void Start()
    {
        Time.timeScale = 1;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
    }

    public void LevelButtonClicked(int level)
    {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("CurrentLevel", (level + 1));
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Environment Selection");
    }

    public void BackButtonClicked()
    {
        AdsController.instance.ShowIntertestial();
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene("MainMenu");
    }
}
