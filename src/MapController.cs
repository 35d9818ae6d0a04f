/*
 * Switches between the gameplay view and a full map view: zoom enables the map camera and close
 * button, hides the main camera and both canvases, and freezes time; Cross reverses each of these
 * steps.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{

    public GameObject mainCanvas;

    public GameObject minimapCanvas;

    public GameObject mapCamera;

    public GameObject MainCamera;

    public GameObject crossBtn;

    // Use this for initialization
    void Start()
    {

    }

    public void zoom()
    {
        mapCamera.SetActive(true);
        minimapCanvas.SetActive(false);
        MainCamera.SetActive(false);
        crossBtn.SetActive(true);
        mainCanvas.SetActive(false);
        // timeScale 0 halts physics and scaled-time updates while the map is open; Cross restores
        // it to 1.
        Time.timeScale = 0f;

    }

    public void Cross()
    {
        mapCamera.SetActive(false);
        minimapCanvas.SetActive(true);
        MainCamera.SetActive(true);
        crossBtn.SetActive(false);
        mainCanvas.SetActive(true);
        Time.timeScale = 1f;

    }
}
