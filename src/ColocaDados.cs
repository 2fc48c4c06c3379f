using UnityEngine;

/// <summary>
/// A slot a die is dropped on. Its GameObject carries a trigger BoxCollider2D tagged "Rellenable".
/// </summary>
public class ColocaDados : MonoBehaviour
{
    public Dado dado;
    public bool disponible = true;
    public bool isObjetivo;

    /// <summary>
    /// The slot of a solved goal takes no more dice.
    /// </summary>
    public void ObjetivoUnable()
    {
        disponible = false;
    }
}
