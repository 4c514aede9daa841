/*
 * At start, places three copies of the second prefab at the first three spawn points and keeps
 * them in cloneSpawn.
 */
using UnityEngine;

public class CheeseSpawner : MonoBehaviour
{

    public Transform[] cheesePosition;
    public GameObject[] whatToSpawn;
    public GameObject[] cloneSpawn;



    // Start is called before the first frame update
    void Start()
    {
        SpawnCheese();
        
    }

    void SpawnCheese()
    {
        // This needs at least three positions, two prefabs and three cloneSpawn slots, or the
        // indexing throws.
        cloneSpawn[0] = Instantiate(whatToSpawn[1], cheesePosition[0].position, Quaternion.Euler(0, 0, 0));
        cloneSpawn[1] = Instantiate(whatToSpawn[1], cheesePosition[1].position, Quaternion.Euler(0, 0, 0));
        cloneSpawn[2] = Instantiate(whatToSpawn[1], cheesePosition[2].position, Quaternion.Euler(0, 0, 0));
    }
}
