/*
 * Switches the WebGL page in and out of browser fullscreen through the FullscreenWebGL plug-in,
 * and keeps the enter and exit buttons showing the opposite of the current state. The static
 * isFullScreen flag holds that state. Start restores the buttons from it, and the plug-in's change
 * event and both button callbacks write it back.
 */
using MarksAssets.FullscreenWebGL;
using UnityEngine;

// Example script that allows you to go enter/exit fullscreen on the click of the buttons

public class FullScreen : MonoBehaviour
{
    // The fullscreen button buttons
    public GameObject enterFullscreenBtn;
    public GameObject exitFullscreenBtn;
    public GameObject fullscreenNotSupportedText;
    /// <summary>
    /// Static, so the state outlives this object across scene reloads and Start can pick a button
    /// before any event arrives.
    /// </summary>
    public static bool isFullScreen;
    // Kept so OnDestroy can take this scene's handler off the plug-in's static event.
    System.Action _cambioPantalla;

    void Start()
    {
        if (!isFullScreen)
        {
            enterFullscreenBtn.SetActive(true);
            exitFullscreenBtn.SetActive(false);
            Debug.Log("NOTFULLSCREEN");
        }
        else
        {
            enterFullscreenBtn.SetActive(false);
            exitFullscreenBtn.SetActive(true);
            Debug.Log("FULLSCREEN");
        }

        // When fullscreen is unsupported, Start hides the enter button and shows the notice, and
        // the exit button keeps the state Start just gave it.
        if (FullscreenWebGL.isFullscreenSupported())
        {
            FullscreenWebGL.subscribeToFullscreenchangedEvent();

            _cambioPantalla = () =>
            {
                // Reads the plug-in's live state instead of toggling, so a change not made through
                // these buttons still updates the flag and the buttons.
                isFullScreen = FullscreenWebGL.isFullscreen();
                if (FullscreenWebGL.isFullscreen())
                {
                    enterFullscreenBtn.SetActive(false);
                    exitFullscreenBtn.SetActive(true);
                }

                else
                {
                    enterFullscreenBtn.SetActive(true);
                    exitFullscreenBtn.SetActive(false);
                }
            };
            FullscreenWebGL.onfullscreenchange += _cambioPantalla;
        }

        else
        {
            enterFullscreenBtn.SetActive(false);
            fullscreenNotSupportedText.SetActive(true);
        }
    }

    void OnDestroy()
    {
        FullscreenWebGL.onfullscreenchange -= _cambioPantalla;
    }

    public void enterfullscreen()
    {
        FullscreenWebGL.requestFullscreen((status) =>
        {
            // On any status other than SUCCESS nothing changes, so the enter button stays visible.
            if (status == FullscreenWebGL.status.SUCCESS)
            {
                isFullScreen = true;
                enterFullscreenBtn.SetActive(false);
                exitFullscreenBtn.SetActive(true);
            }
        }, FullscreenWebGL.navigationUI.hide);
    }

    public void exitfullscreen()
    {
        FullscreenWebGL.exitFullscreen((status) =>
        {
            if (status == FullscreenWebGL.status.SUCCESS)
            {
                isFullScreen = false;
                enterFullscreenBtn.SetActive(true);
                exitFullscreenBtn.SetActive(false);
            }
        });
    }
}
