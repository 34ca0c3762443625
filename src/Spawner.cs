using System.Collections.Generic;
using UnityEngine;

public class Spawner : MonoBehaviour {
    public GameObject[] prefabs;
    public int maxCount = 100;
    public List<GameObject> spawnedList;
    public Transform spawnTransform;
    public Transform target;
    public float spawnDelay = 0.1f;
    public float jitter = 0.5f;

    private float currentSpawnTime;
	
	// Update is called once per frame
	void Update () {
        // Remove all null objets in the spawnedList
        for (int i = spawnedList.Count - 1; i >= 0; i--)
        {
            if (spawnedList[i] == null)
            {
                spawnedList.RemoveAt(i);
            }
        }

        if (spawnedList.Count < maxCount)
        {
            // We are below the max count. Spawn an object.
            if (currentSpawnTime <= 0)
            {
                // Pick a random prefab
                GameObject prefab = prefabs[Random.Range(0, prefabs.Length)];

                // spawn
                GameObject go = Instantiate(prefab, spawnTransform.position, spawnTransform.rotation);

                // reset the spawn delay
                currentSpawnTime = spawnDelay + Random.value * jitter;

                // Add the gameobject to the spawnedList
                spawnedList.Add(go);

                //get the car component
                Car car = go.GetComponent<Car>();
                if (car != null)
                {
                    // Spawned cars and birds head for the shared target, whichever components they
                    // carry.
                    car.target = target;
                }

                //get the bird component
                Bird bird = go.GetComponent<Bird>();
                if (bird != null)
                {
                    bird.target = target;
                }
            }
        }

        // Keeps counting down while full, so the first spawn after space frees happens right away.
        currentSpawnTime -= Time.deltaTime;
    }
}
