using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
    public PassengerEndPosition()
    {
    }

    /// <summary>
    /// Removes passengers reaching this point without counting them.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("passengers"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
