using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in every scene, with the scene's settings; loads the next scenes.
/// </summary>
public class ControladorEscenas : MonoBehaviour
{
    public ControladorObjetivos.Fase fase;
    public bool isD6;
    public bool isTutorial;
    public int indexScenes;

    void Awake()
    {
        indexScenes = SceneManager.GetActiveScene().buildIndex;
    }

    public void NivelSuperado()
    {
        SceneManager.LoadScene(indexScenes + 1);
    }

    /// <summary>
    /// Build index 1 is the first level after the tutorial scene.
    /// </summary>
    public void PrimerNivel()
    {
        SceneManager.LoadScene(1);
    }
}
