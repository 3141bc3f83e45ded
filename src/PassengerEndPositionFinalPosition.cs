using UnityEngine;

public class PassengerEndPositionFinalPosition : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("passengers"))
        {
            // Counts each passenger that arrives and then deactivates it, so it cannot be counted
            // twice.
            FinalPositionScript.PassengerCount += 1;
            other.gameObject.SetActive(false);
        }
    }
}
