/*
 * Makes a die sprite draggable with the mouse and snaps it into an available Rellenable slot when
 * it is released over one. While dragging, the trigger callbacks record the slot under the die. On
 * release the die moves there, marks the slot occupied and notifies whichever component owns it.
 * Picking the die up again frees the slot. Other methods switch the die to physics falling or to a
 * drawn-on-top state.
 */
using UnityEngine;
using UnityEngine.U2D;

public class Dado : MonoBehaviour
{

    /// <summary>
    /// The die value also names its atlas sprite, so value 4 loads the sprite named "4".
    /// </summary>
    public int valorDado = default;
    public SpriteAtlas Atlas = default;

    private SpriteRenderer _spriteRenderer;
    private Vector3 _dragOffset;
    public Vector3 _initialPosition;
    private Vector3 _newPosition;
    private Rigidbody2D _rigidBody;
    private BoxCollider2D _boxColider;
    /// <summary>
    /// lastRellenable is the slot currently under the dragged die. lastRellenado is the slot the
    /// die last dropped into, kept so the next pick-up can free it.
    /// </summary>
    public Collider2D lastRellenable = null;
    public Collider2D lastRellenado = null;

    public bool clickEnabled = true;
    public bool clicked = false;
    /// <summary>
    /// When true, every mouse and trigger callback returns at once, so the die cannot be dragged or
    /// snapped.
    /// </summary>
    public bool haveGravity = false;
    public bool isD6 = false;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also searches this object itself, so components on the die win over
        // those on a parent.
        _boxColider = GetComponentInParent<BoxCollider2D>();
        _rigidBody = GetComponentInParent<Rigidbody2D>();
        _spriteRenderer = GetComponentInParent<SpriteRenderer>();
        UpdateSprite();
        // The spawn position is the default snap target. Until a slot is entered, _newPosition
        // equals it, and OnMouseUp treats that as meaning no slot was found.
        _initialPosition = transform.position;
        _newPosition = _initialPosition;
    }

    void UpdateSprite()
    {
        _spriteRenderer.sprite = Atlas.GetSprite(SpriteName());
    }

    string SpriteName()
    {
        return $"{valorDado}";
    }

    Vector3 GetMousePosition()
    {
        Vector3 tmp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        tmp.z = 0;

        return tmp;
    }



    void OnMouseDown()
    {
        if (haveGravity)
            return;

        if (clickEnabled)
        {
            clicked = true;
            // Storing the offset keeps the die from jumping so that its centre sits on the cursor.
            _dragOffset = transform.position - GetMousePosition();
            Debug.Log("Haciendo click");
            // Picking up a placed die releases its slot so that another die can use it.
            if (lastRellenable != null)
            {
                lastRellenable.GetComponentInParent<ColocaDados>().disponible = true;
                lastRellenable.GetComponentInParent<ColocaDados>().dado = null;
            }
            if (lastRellenado != null)
            {
                lastRellenado.GetComponentInParent<ColocaDados>().disponible = true;
                lastRellenado = null;
            }
        }
    }
    void OnMouseDrag()
    {
        if (haveGravity)
            return;

        if (clickEnabled)
        {
             transform.position = GetMousePosition() + _dragOffset;
        }
    }

    void OnMouseUp()
    {
        if (haveGravity)
            return;
        clicked = false;
        // Snaps only when a slot position was recorded during this drag; otherwise the die stays
        // where the drag left it. The spawn position's z is kept so the depth does not change.
        if (clickEnabled && _newPosition != _initialPosition)
        {
            _newPosition.z = _initialPosition.z;
            transform.position = _newPosition;
            if (lastRellenable)
            {
                lastRellenable.GetComponentInParent<ColocaDados>().disponible = false;
                lastRellenado = lastRellenable;
                lastRellenable.GetComponentInParent<ColocaDados>().dado = this;

                // Goal slots are checked first. Otherwise the first of SumaDados, TutoSumaDados,
                // DivideDados and TutoDivideDados found in the parents, in that order, is told
                // that a die arrived.
                if (lastRellenable.GetComponentInParent<ColocaDados>().isObjetivo)
                {
                    lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<Objetivo>().CheckDados();
                }
                else if (lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<SumaDados>() != null)
                {
                    lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<SumaDados>().DadoInsertado();
                }
                else if (lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<TutoSumaDados>() != null)
                {
                    lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<TutoSumaDados>().DadoInsertado();
                }
                else if (lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<DivideDados>() != null)
                {
                    lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<DivideDados>().DadoInsertado();
                }
                else if (lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<TutoDivideDados>() != null)
                {
                    lastRellenable.GetComponentInParent<ColocaDados>().GetComponentInParent<TutoDivideDados>().DadoInsertado();
                }
            }
            else
            {
                
                transform.position = GetMousePosition() + _dragOffset;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)
    {
        if (haveGravity)
            return;
            
        Debug.Log("enter");
        if (clicked)
        {
            // Only a slot whose ColocaDados is still available becomes the target. The stay
            // callback repeats this check, so a slot freed while the die hovers over it is picked
            // up too.
            if (col.gameObject.tag == "Rellenable" && col.gameObject.GetComponentInParent<ColocaDados>().disponible)
            {
                _newPosition = col.transform.position;
                lastRellenable = col;
            }
            Debug.Log("enter2");
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (haveGravity)
            return;

        if (clicked)
        {
            Debug.Log("Stay");
            if (other.gameObject.tag == "Rellenable" && other.gameObject.GetComponentInParent<ColocaDados>().disponible)
            {
                _newPosition = other.transform.position;
                lastRellenable = other;
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (haveGravity)
            return;

        if (clicked)
        {
            Debug.Log("exit");
            // Leaving any trigger, not only a slot, resets the target to the spawn position and
            // clears the slot.
            _newPosition = _initialPosition;
            lastRellenable = null;
        }
    }

    /// <summary>
    /// Turns the die into a solid dynamic body that falls under gravity without rotating, drawn at
    /// sorting order 0.
    /// </summary>
    public void DadoGravedad()
    {
        _boxColider.isTrigger = false;
        _rigidBody.bodyType = RigidbodyType2D.Dynamic;
        _rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        _rigidBody.mass = 1.15f;
        _spriteRenderer.sortingOrder = 0;
    }

    /// <summary>
    /// Like DadoGravedad but heavier and with the collider disabled, so the falling die collides
    /// with nothing.
    /// </summary>
    public void DadoErroneo()
    {
        _spriteRenderer.sortingOrder = 0;
        _boxColider.isTrigger = false;
        _boxColider.enabled = false;
        _rigidBody.bodyType = RigidbodyType2D.Dynamic;
        _rigidBody.constraints = RigidbodyConstraints2D.FreezeRotation;
        _rigidBody.mass = 6.8f;
    }

    /// <summary>
    /// Draws the die at sorting order 10, above sprites at order 0, and makes its collider solid.
    /// </summary>
    public void DadoOperacion()
    {
        _spriteRenderer.sortingOrder = 10;
        _boxColider.isTrigger = false;
    }
}
