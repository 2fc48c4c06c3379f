/*
 * Stores zero under the fullScreen preference key and saves it whenever this starts.
 */
using UnityEngine;

public class InitController : MonoBehaviour
{
    #region Unity Methods

    void Start()
    {
        PlayerPrefs.SetInt("fullScreen", 0);
        PlayerPrefs.Save();
    }

    #endregion
}
