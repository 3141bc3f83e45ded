/*
 * Runs the vehicle's turn-signal, hazard, horn and headlight controls from UI buttons. Each
 * indicator button toggles its own flag, clears the other two, and calls DisableAllIndicator. Its
 * StopAllCoroutines ends any running blink loop, so at most one of the left, right or center loops
 * runs at a time. Start finds the lamps, horn, spotlight and headlight button by scene name, so
 * those objects must exist and be active when it runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IndicatorScript : MonoBehaviour {

	public GameObject LeftBtn;
	public GameObject RighttBtn;
	public GameObject CenterBtn;
	public AudioSource indicatorSound;
	/// <summary>
	/// Image components cached in Awake from the three public buttons; the blink loops change their
	/// alpha.
	/// </summary>
	Image L_Btn;
	Image R_Btn;
	Image Centr_Btn;

	GameObject LeftIndicator;
	GameObject RightIndicator;
	GameObject Horn;
	bool isLeft;
	bool isRight;
	bool isCenter;
	bool islight;
	GameObject MyLight;
	Image HeadLight;
	// Use this for initialization
	void Awake () {
		L_Btn=LeftBtn.GetComponent<Image> ();
		R_Btn=RighttBtn.GetComponent<Image> ();	
		Centr_Btn=CenterBtn.GetComponent<Image> ();
	}

	void Start () {
		LeftIndicator=GameObject.Find("LeftIndi");
		RightIndicator=GameObject.Find("RightIndi");
		Horn = GameObject.Find ("HORN");
		HeadLight=GameObject.Find ("headlightbtn").GetComponent<Image> ();
		MyLight=GameObject.Find ("SpotLight");
		LeftIndicator.SetActive (false);
		RightIndicator.SetActive (false);
		isLeft = false;
		isRight = false;
		isCenter = false;
		islight = false;
		Horn.GetComponent<AudioSource> ().enabled = false;
		MyLight.SetActive (false);

	}


	/// <summary>
	/// One blink cycle lasts one second: the lamp is off and the button at half alpha for 0.5 s,
	/// then the lamp is on, the tick sound enabled and the button at full alpha for 0.5 s. The loop
	/// repeats by starting a new copy of itself, so only StopAllCoroutines ends the chain.
	/// </summary>
	private IEnumerator  LeftIndicatorCoroutine()
	{
		LeftIndicator.SetActive (false);
		L_Btn.color= new Color(1f,1f,1f, 0.5f);
		yield return new WaitForSeconds (0.5f);
		indicatorSound.GetComponent<AudioSource> ().enabled = true;
		LeftIndicator.SetActive (true);
		L_Btn.color= new Color(1f,1f,1f, 1.0f);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (LeftIndicatorCoroutine ());
	}
	private IEnumerator  RightIndicatorCoroutine()
	{
		RightIndicator.SetActive (false);
		R_Btn.color= new Color(1f,1f,1f, 0.5f);
		yield return new WaitForSeconds (0.5f);
		indicatorSound.GetComponent<AudioSource> ().enabled = true;
		RightIndicator.SetActive (true);
		R_Btn.color= new Color(1f,1f,1f, 1.0f);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (RightIndicatorCoroutine ());
	}
	/// <summary>
	/// Hazard cycle: both lamps blink together with the center button's alpha. Unlike the side
	/// loops, it never enables indicatorSound.
	/// </summary>
	private IEnumerator  CenterIndicatorCoroutine()
	{
		RightIndicator.SetActive (false);
		LeftIndicator.SetActive (false);
		Centr_Btn.color= new Color(1f,1f,1f, 0.5f);
		yield return new WaitForSeconds (0.5f);
		Centr_Btn.color= new Color(1f,1f,1f, 1.0f);
		LeftIndicator.SetActive (true);
		RightIndicator.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		StartCoroutine (CenterIndicatorCoroutine ());
	}

	public void LeftIndicatorButtonclicked()
	{
		isRight = false;
		isCenter = false;
		DisableAllIndicator ();
		LeftIndicator.SetActive (true);
		// Toggle trace: the first click flips isLeft to true and starts the loop. A second click
		// stops that loop above and flips isLeft back to false, so the else branch leaves the lamp
		// off.
		isLeft = !isLeft;		
		if (isLeft) {			
			StartCoroutine (LeftIndicatorCoroutine());
		} else {			
			DisableAllIndicator ();
		}
	}

	public void RightIndicatorButtonclicked()
	{
		isLeft = false;
		isCenter = false;
		DisableAllIndicator ();		
		RightIndicator.SetActive (true);
		isRight = !isRight;
		if (isRight) {			
			StartCoroutine (RightIndicatorCoroutine ());
		} else {			
			DisableAllIndicator ();
		}
	}
	public void CenterIndicatorButtonclicked()
	{
		isRight = false;
		isLeft = false;
		DisableAllIndicator ();
		LeftIndicator.SetActive (true);
		RightIndicator.SetActive (true);
		isCenter = !isCenter;
		if (isCenter) {
			StartCoroutine (CenterIndicatorCoroutine ());
		} else {			
			DisableAllIndicator ();
		}
	}
	void DisableAllIndicator()
	{
		StopAllCoroutines();
		LeftIndicator.SetActive (false);
		RightIndicator.SetActive (false);
		L_Btn.color= new Color(1f,1f,1f, 1.0f);
		R_Btn.color= new Color(1f,1f,1f, 1.0f);
		Centr_Btn.color= new Color(1f,1f,1f, 1.0f);
		indicatorSound.GetComponent<AudioSource> ().enabled = false;
	}

	public void HornButtonDown()
	{
		Horn.GetComponent<AudioSource> ().enabled = true;

	}
	public void HornButtonUp()
	{
		Horn.GetComponent<AudioSource> ().enabled = false;
	}
	/// <summary>
	/// When islight is true the spotlight is on and the button shows the lightoff sprite. The
	/// sprite is loaded from Resources on every click.
	/// </summary>
	public void LightButtonClicked()
	{
		islight = !islight;
		if (islight) {
			MyLight.SetActive (true);
			HeadLight.sprite = Resources.Load<Sprite> ("lightoff");
		} else {
			MyLight.SetActive (false);
			HeadLight.sprite = Resources.Load<Sprite> ("lighton");
		}

	}
}
