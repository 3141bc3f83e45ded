using UnityEngine;

public class ExtraControlsScript : MonoBehaviour
{
    // The extra driving buttons: indicators and horn.
    public GameObject ExtraControls;

    public void ShowBtns()
    {
        ExtraControls.SetActive(true);
    }
}
