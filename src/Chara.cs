using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The penguin. It jumps forward along the floes as the goals are completed.
/// </summary>
public class Chara : MonoBehaviour
{
    public float distanciaSalto = 1.5f;
    public float alturaSalto = 1f;

    public void PlayJump()
    {
        Salta(1);
    }

    public void PlayDobleSalto()
    {
        Salta(2);
    }

    public void PlayTripleSalto()
    {
        Salta(3);
    }

    public void PlayCuatroSalto()
    {
        Salta(4);
    }

    /// <summary>
    /// Hops forward; when it lands the next goal shows, as nothing else calls ActiveObjetivo.
    /// </summary>
    void Salta(int saltos)
    {
        Vector3 posicion = transform.position;
        Sequence secuencia = DOTween.Sequence();
        for (int i = 1; i <= saltos; i++)
        {
            Vector3 destino = posicion + new Vector3(distanciaSalto * i, 0);
            secuencia.Append(transform.DOMove(destino - new Vector3(distanciaSalto / 2, -alturaSalto), .2f))
                .Append(transform.DOMove(destino, .2f));
        }
        secuencia.OnComplete(() => ((ControladorObjetivos)FindObjectOfType(typeof(ControladorObjetivos))).ActiveObjetivo());
    }

    public void PlayFail()
    {
        transform.DOShakePosition(.5f, .3f, 10, 90f);
    }

    /// <summary>
    /// Comes in from the left to where it stands.
    /// </summary>
    public void PlayInicioNuevaEscena()
    {
        Vector3 destino = transform.position;
        transform.position = destino - new Vector3(12, 0);
        transform.DOMove(destino, 2f);
    }

    /// <summary>
    /// Leaves to the right, towards the shore, while the next scene loads.
    /// </summary>
    public IEnumerator PlayNextLevel()
    {
        yield return new WaitForSeconds(.5f);
        transform.DOMoveX(transform.position.x + 20, 3f);
    }

    public IEnumerator PlayVicory()
    {
        yield return new WaitForSeconds(.5f);
        Vector3 posicion = transform.position;
        DOTween.Sequence().Append(transform.DOMove(posicion + new Vector3(0, alturaSalto), .3f)).Append(transform.DOMove(posicion, .3f)).SetLoops(-1);
    }
}
