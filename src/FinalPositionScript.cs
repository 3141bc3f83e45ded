using UnityEngine;

public class FinalPositionScript : MonoBehaviour
{
    // Passengers that reached the final position.
    public static int PassengerCount;
}
