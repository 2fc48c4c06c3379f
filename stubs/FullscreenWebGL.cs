// Stand-in for the WebGL fullscreen plug-in (MarksAssets.FullscreenWebGL): it plays the browser's
// fullscreen API; the host can run it as a browser without fullscreen.
using System;

namespace MarksAssets.FullscreenWebGL
{
    public static class FullscreenWebGL
    {
        public enum status
        {
            SUCCESS,
            FAILURE
        }

        public enum navigationUI
        {
            auto,
            hide,
            show
        }

        static bool _pantallaCompleta;
        static bool _suscrito;

        // The host's setting: false runs as a browser with no fullscreen.
        public static bool supported = true;

        public static event Action onfullscreenchange;

        public static bool isFullscreenSupported() => supported;

        public static bool isFullscreen() => _pantallaCompleta;

        public static void subscribeToFullscreenchangedEvent() => _suscrito = true;

        public static void requestFullscreen(Action<status> callback, navigationUI navigationUI) => Cambia(true, callback);

        public static void exitFullscreen(Action<status> callback) => Cambia(false, callback);

        // The browser's own key (Esc) leaves fullscreen without the game asking; only the event
        // tells it.
        public static void PulsaEscape() => Cambia(false, _ => { });

        static void Cambia(bool pantallaCompleta, Action<status> callback)
        {
            if (!supported)
            {
                callback(status.FAILURE);
                return;
            }
            bool cambia = _pantallaCompleta != pantallaCompleta;
            _pantallaCompleta = pantallaCompleta;
            callback(status.SUCCESS);
            // The browser raises the event; a handler that throws is logged, as in Unity.
            try
            {
                if (cambia && _suscrito)
                    onfullscreenchange?.Invoke();
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e);
            }
        }
    }
}
