/*
 * Runs the main menu. Start shows a banner, activates Google Play Games and begins sign-in, then
 * counts visits to decide on the rate prompt. The button handlers switch between the menu buttons
 * and the rate or exit dialogs, store ModeSelection and load the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MainMenuScriptNew : MonoBehaviour
{

    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        AdsController.instance.ShowBannerTL();
        GooglePlayGames.PlayGamesPlatform.Activate();
        // Authentication completes in a callback. On success, the Play Games popups are anchored
        // to the bottom of the screen.
        UnityEngine.Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Success");
                ((GooglePlayGames.PlayGamesPlatform)UnityEngine.Social.Active).SetGravityForPopups(GooglePlayGames.BasicApi.Gravity.BOTTOM);
            }
            else
            {
                Debug.Log("Login Failed");
            }
        });
        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

        // The visit counter starts at 1 and is saved incremented on every Start. The prompt
        // appears on visits whose count is a multiple of 3, while AlreadyRated is still 0. Trace:
        // visits 1 and 2 skip it, visit 3 shows it and saves 4.
        int rateDialogCount = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int AlreadyRated = PlayerPrefs.GetInt("AlreadyRated");

        if (AlreadyRated == 0 && rateDialogCount % 3 == 0)
        {
            ShowRateDialog();
        }
        rateDialogCount++;
        PlayerPrefs.SetInt("ShowRateDialog", rateDialogCount);
    }

    #region Social Functions
    public void ShowAchievement()
    {
        Debug.Log("Achievements");
        UnityEngine.Social.ShowAchievementsUI();
    }
    public void ShowLeaderBoard()
    {
        UnityEngine.Social.ShowLeaderboardUI();
    }

    #endregion
    /// <summary>
    /// Stores ModeSelection 0 before loading the environment scene; PlayButtonClicked stores 1
    /// instead.
    /// </summary>
    public void FreeModeButtonClicked()
    {
        PlayerPrefs.SetInt("ModeSelection", 0);
        SceneManager.LoadScene("Evnironment Selection");
    }

    public void PlayButtonClicked()
    {
        AdmobScript.instance.HideBannerView();
        AdsController.instance.ShowIntertestial();
        PlayerPrefs.SetInt("ModeSelection", 1);
        SceneManager.LoadScene("LevelSelection");
    }

    void Update()
    {
        // On Android the back key reports as Escape, so it opens the exit dialog.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);
    }

    public void LikeButtonClicked()
    {
        // Setting AlreadyRated to 1 stops Start from ever showing the rate prompt again.
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("market://details?id=com.seltetra.city.truck.pro.drive.simulator");
    }

    public void LaterButtonClicked()
    {
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void ShowExitDialog()
    {
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);
    }

    public void YesButtonClicked()
    {
        Application.Quit();
    }
    public void NoButtonClicked()
    {
        MainMenuButtons.SetActive(true);
        ExitDialog.SetActive(false);
    }
    public void QuitButtonClicked() {
        ShowExitDialog();
    }

    public void MoreAppsButtonClicked()
    {
        Application.OpenURL("market://search?q=pub:SelteTra");
    }
}
