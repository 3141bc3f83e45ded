using UnityEngine;

public class OpenBarrier : MonoBehaviour
{
    public Animator phatak1;
    public Animator phatak2;
    public AudioSource trainSound;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// The train sound is switched off 3 seconds after the gates start to open.
    /// </summary>
    public void openGates()
    {
        phatak1.enabled = true;
        phatak2.enabled = true;
        Invoke("disableTrain", 3);
    }
    void disableTrain()
    {
        trainSound.enabled = false;
    }
}
