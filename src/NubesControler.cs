/*
 * Spawns 16 to 21 clouds of random size under this object, at random heights and spaced leftward
 * from x 26.
 */
using UnityEngine;

public class NubesControler : MonoBehaviour
{
    public Nube NubePrefab;
    public GameObject Spawn;

    void Start()
    {
        SpawnRandomNubes();
    }

    void SpawnRandomNubes()
    {
        float xSpawn = 26;
        int randomNumNubes = Random.Range(16, 22);

        for (int i = 0; i < randomNumNubes; i++)
        {
            float positionY = Random.Range(3.5f, 11);
            float size = Random.Range(.8f, 1.6f);

            // The offset is taken before placement, so the first cloud lands between x 20 and 24.
            xSpawn -= Random.Range(2.0f, 6.0f);
            Nube nubeInstance = Instantiate(NubePrefab);
            // This is set right after Instantiate, before the cloud's Start reads it to pick its
            // speed range.
            nubeInstance.NumNube = i + 1;
            nubeInstance.name = string.Format("Nube_{0}", i);
            nubeInstance.transform.localScale = new Vector3(size, size);
            nubeInstance.transform.position = new Vector3(xSpawn, positionY);
            nubeInstance.transform.parent = gameObject.transform;
        }
    }
}
