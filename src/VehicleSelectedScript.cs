using UnityEngine;

public class VehicleSelectedScript : MonoBehaviour
{
    public GameObject[] Buses;

    /// <summary>
    /// Shows only the bus that SelectedBus names. It is one-based, so bus 1 is Buses[0].
    /// </summary>
    public void ActiveBus()
    {
        int selectedBus = PlayerPrefs.GetInt("SelectedBus");
        for (int i = 0; i < Buses.Length; i++)
        {
            Buses[i].SetActive(i == selectedBus - 1);
        }
    }
}
