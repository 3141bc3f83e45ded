/*
 * Copies the saved tiltEnabled preference into isTiltEnabled, on only when it is 1.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public bool isTiltEnabled;

    public void SetTilt()
    {
        isTiltEnabled = PlayerPrefs.GetInt("tiltEnabled") == 1;
    }
}
