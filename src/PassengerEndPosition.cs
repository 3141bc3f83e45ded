/*
 * Deactivates any collider tagged passengers that enters this trigger.
 */
using UnityEngine;

public class PassengerEndPosition : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("passengers"))
        {
            other.gameObject.SetActive(false);
        }
    }
}
