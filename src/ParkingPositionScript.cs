/*
 * Detects the player entering the parking trigger and then, once, switches the scene from its
 * staged setup to live driving. It swaps the fake camera, truck and trailer for the real ones,
 * enables the indicators, hides the game buttons, and starts the route dialog.
 */
using UnityEngine;

public class ParkingPositionScript : MonoBehaviour {

	bool isInParkingPosition;
	bool isParkingActivated ;

    public GameObject fakeCamera;
    public GameObject MainCamera;

    public GameObject[] fakeTruck;
    public GameObject fakeTrailer;
    public GameObject originalTrailer;

    bool isPassengerIsInTheBus;
    RouteControlScript routeObj;
    int currentTruck;
	// Use this for initialization
	void Start () {
        currentTruck = PlayerPrefs.GetInt("SelectedBus");
        routeObj = FindObjectOfType<RouteControlScript>();
        isPassengerIsInTheBus = false;
		isInParkingPosition =false;
		isParkingActivated = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The isParkingActivated latch makes ActivateParking run only once, even if the player
        // leaves and re-enters.
        if (isInParkingPosition && !isParkingActivated )
		{
			ActivateParking ();
		}
	}
	void ActivateParking()
	{
        Debug.LogWarning("Current Truck" + currentTruck);
		// The flag is set first, so Update never calls this method again.
		isParkingActivated = true;
		FindObjectOfType<IndicatorScript> ().enabled = true;
        FindObjectOfType<VehicleSelectedScript>().ActiveBus();
        FindObjectOfType<GameplayScript>().HideGameButtons();
        MainCamera.SetActive(true);
        fakeCamera.SetActive(false);
        routeObj.HideSelectRouteDialouge();

        // SelectedBus is one-based, so it must be between 1 and fakeTruck.Length. Example:
        // SelectedBus 2 hides fakeTruck[1].
        fakeTruck[currentTruck - 1].SetActive(false);
        fakeTrailer.SetActive(false);
        originalTrailer.SetActive(true);
        // Hides the first two children of this trigger object, so it needs at least two.
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
    }

	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("Player"))
		{
            isInParkingPosition = true;
        }
        
    }
	void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals("Player"))
		{
            isInParkingPosition = false;
        }
	}

}
