/*
 * Moves one cloud, with a random sprite from the atlas, right to x 29 over Speed seconds. Once
 * that time has passed, it puts the cloud back at x -25 at a random height and starts an endless,
 * slower loop.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.U2D;

public class Nube : MonoBehaviour
{
    public SpriteAtlas Atlas;
    int _randomSprite;
    SpriteRenderer _spriteRenderer;
    public int NumNube;
    public int Speed;

    void Start()
    {
        _spriteRenderer = GetComponentInParent<SpriteRenderer>();
        // The integer upper bound is exclusive, so the sprite number runs from 1 to 11.
        _randomSprite = Random.Range(1, 12);
        UpdateSprite();

        // Later clouds get slower ranges. NumNube 3 gives 135 to 184 seconds.
        Speed = Random.Range(75 + NumNube * 20, 125 + NumNube * 20);
        MoveNube();
    }

    public void MoveNube()
    {
        transform.DOMoveX(29, Speed);
        StartCoroutine(LoopMove());
    }
    IEnumerator LoopMove()
    {
        yield return new WaitForSeconds(Speed + 1);
        Sequence mySequence = DOTween.Sequence();
        mySequence.SetAutoKill(false);
        transform.position = new Vector3(-25, Random.Range(3.5f, 11));
        Speed = Random.Range(300, 450);
        mySequence.Append(transform.DOMoveX(29, Speed)).SetLoops(-1);
    }

    void UpdateSprite()
    {
        _spriteRenderer.sprite = Atlas.GetSprite(string.Format("nuvol-{0}", _randomSprite));
    }
}
