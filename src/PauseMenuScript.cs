/*
 * Runs the pause dialog and the control-scheme options. Pausing sets Time.timeScale to 0 and the
 * static isGamePaused flag; resume, restart and home clear it. The option buttons save Controls as
 * 1, 2 or 3 for buttons, steering or tilt, along with tiltEnabled. They also show the matching
 * checkmark and on-screen controls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour {

	public GameObject PauseDialog;
	public static bool isGamePaused;
	public GameObject buttonschecked;
	public GameObject steeringchecked;
	public GameObject tiltchecked;

	public GameObject Steering;
	public GameObject LeftButton;
	public GameObject RightButton;
	int busNo;

	// Use this for initialization
	void Start () {

		// Start writes Controls as 1 on every scene load, whatever was chosen before.
		PlayerPrefs.SetInt ("Controls", 1);
		busNo = PlayerPrefs.GetInt ("SelectedBus", 1);

		isGamePaused = false;
	}	

	public void ShowPauseDailog()
	{
		PauseDialog.SetActive (true);		
		Time.timeScale = 0;		
	}	

	public void HidePauseDialog()
	{
		PauseDialog.SetActive (false);		
		Time.timeScale = 1;
	}

	public void PauseButtonClicked()
	{
		// The ad request is made before the game is paused.
		UnityAdsHelper.instance.ShowAd ();
		isGamePaused = true;
		ShowPauseDailog ();
		Time.timeScale = 0;		
		print (Time.timeScale);
	}

	public void ResumeButtonClicked()
	{
		isGamePaused = false;
		HidePauseDialog ();
	}
	public void RestartButtonClicked()
	{
		AdsController.instance.ShowIntertestial();
		isGamePaused = false;
		// Time.timeScale is not reset by a scene load, so it is set back to 1 here before
		// reloading; otherwise the reloaded scene would stay frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
	public void HomeButtonClicked()
	{
		AdsController.instance.ShowIntertestial();
		isGamePaused = false;
		Time.timeScale = 1;
		SceneManager.LoadScene("MainMenu");
	}

	public void ButtonsOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 1);
		PlayerPrefs.SetInt ("tiltEnabled",0);

		buttonschecked.SetActive (true);
		steeringchecked.SetActive (false);
		tiltchecked.SetActive (false);
		LeftButton.SetActive (true);
		RightButton.SetActive (true);
		Steering.SetActive (false);
	}

	public void SteeringOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 2);
		PlayerPrefs.SetInt ("tiltEnabled",0);
		buttonschecked.SetActive (false);
		steeringchecked.SetActive (true);
		tiltchecked.SetActive (false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);

		Steering.SetActive (true);

	}

	public void TiltOptionClicked()
	{
		PlayerPrefs.SetInt ("Controls", 3);
		// tiltEnabled is written before CarController.SetTilt is called. Tilt also hides both the
		// steering wheel and the turn buttons.
		PlayerPrefs.SetInt ("tiltEnabled", 1);

		FindObjectOfType<CarController> ().SetTilt ();



		buttonschecked.SetActive (false);
		steeringchecked.SetActive (false);
		tiltchecked.SetActive (true);

		Steering.SetActive (false);
		LeftButton.SetActive (false);
		RightButton.SetActive (false);
	}




}
