using UnityEngine;

public class MoveTrain : MonoBehaviour
{
    public Animator train;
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
    /// Triggered by the player's collider. It enables the Animator and sound, which start disabled
    /// in the scene.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            train.enabled = true;
            trainSound.enabled = true;
        }
    }

}
