/*
 * When a collider tagged Vehicle enters this trigger, GameplayScript's game-complete screen is
 * shown.
 */
using UnityEngine;

public class ParkAtFinal : MonoBehaviour {
	public GameObject[] Buses;
	int current;
	void OnTriggerEnter(Collider other)
	{
		current = PlayerPrefs.GetInt("SelectedBus");

		if (other.tag.Equals("Vehicle"))
		{			
			print("Enter");			
			FindObjectOfType<GameplayScript> ().ShowGameComplete();
		}
	}	

}
