/*
 * Drives the level selection screen. The saved totalLevels count, default 1, decides how many of
 * the first lock overlays are hidden. A click stores the chosen level and loads the bus selection
 * scene. The two level panels are paged with the left and right buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectionScript : MonoBehaviour {

    public GameObject[] locks;

    public GameObject Loading;

    public GameObject panel1;
    public GameObject panel2;

    public GameObject lockpanel1;
    public GameObject lockpanel2;


    void Awake() {

    }

    // Use this for initialization
    void Start() {
        Time.timeScale = 1;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        // Assumes locks has at least 20 entries and totalLevels is no larger than its length.
        // Example: with totalLevels 3, locks[0] to locks[2] are hidden and the rest stay shown.
        for (int i = 0; i < 20; i++) {
            locks[i].SetActive(true);
        }
        for (int i = 0; i < totalLevels; i++) {
            locks[i].SetActive(false);
        }
    }

    public void LevelButtonClicked(int level) {
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        // The button's level argument is zero-based and is stored one-based, so level 0 saves
        // CurrentLevel 1.
        PlayerPrefs.SetInt("CurrentLevel", (level + 1));
        Loading.SetActive(true);
        AdsController.instance.ShowIntertestial();
        SceneManager.LoadScene("BusSelection");
    }

    public void BackButtonClicked() {
        AdsController.instance.ShowIntertestial();
        GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene("MainMenu");
    }

    public void rightButtonClick() {
        panel1.SetActive(false);
        lockpanel1.SetActive(false);

        panel2.SetActive(true);
        lockpanel2.SetActive(true);
    }

    public void lefttButtonClick() {
        panel1.SetActive(true);
        lockpanel1.SetActive(true);

        panel2.SetActive(false);
        lockpanel2.SetActive(false);
    }



}
