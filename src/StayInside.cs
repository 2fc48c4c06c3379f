using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the object inside the play area, but only once one second has passed since Start or the
/// last Respawn.
/// </summary>
public class StayInside : MonoBehaviour
{
    bool IsSpawned;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Spawned());
    }

    // Update is called once per frame
    void Update()
    {
        if (IsSpawned)
        {
            // Limits x to -15.7..22 and y to -11.8..9.5. Z is never changed.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -15.7f, 22), Mathf.Clamp(transform.position.y, -11.8f, 9.5f), transform.position.z);
        }
    }

    IEnumerator Spawned()
    {
        yield return new WaitForSeconds(1f);
        IsSpawned = true;
    }
    public void Respawn()
    {
        IsSpawned = false;
        StartCoroutine(Spawned());
    }


}
