/*
 * Controls route choice after parking. HideSelectRouteDialouge shows both route dialogs and hides
 * the select prompt after one second. SelectRoute activates one destination marker, deactivates
 * the others, and restores the gameplay, pause and camera buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouteControlScript : MonoBehaviour
{

    public GameObject RouteDialouge;
    public GameObject SelectRouteDialouge;
    public GameObject[] finalposition;
    public GameObject CamBtn;
    public GameObject PauseBtn;

    void HideAll()
    {
        foreach (GameObject o in finalposition)
        {
            // Null entries in finalposition are skipped.
            if (o != null)
            {
                o.SetActive(false);
            }
        }
    }

    public void HideSelectRouteDialouge()
    {
        // Both dialogs are shown first; HideRoute, invoked by name one second later, hides only
        // the select prompt.
        SelectRouteDialouge.SetActive(true);
        RouteDialouge.SetActive(true);

        Invoke("HideRoute", 1);
    }

    void HideRoute()
    {
        SelectRouteDialouge.SetActive(false);
    }

    public void SelectRoute(int routeNo)
    {
        HideAll();
        // routeNo is a zero-based index and must be within finalposition.
        finalposition[routeNo].SetActive(true);
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        FindObjectOfType<ExtraControlsScript>().ShowBtns();
        PauseBtn.SetActive(true);
        CamBtn.SetActive(true);
        RouteDialouge.SetActive(false);
    }

}
