using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Spawns tiles along x, tileLength apart, ahead of the camera, and removes the oldest, so the
/// tile count stays at amtOfTilesOnScreen.
/// </summary>
public class FileManager : MonoBehaviour
{
    public GameObject[] tilePrefabs;
    private float spawnX = -20.0f;
    private float safeZone = -20f;
    private int amtOfTilesOnScreen = 3;

    private Transform cameraTransform;
    private float tileLength =17f;

    private int lastPreFabIndex = 0;

    private List<GameObject> activeTiles;

    // Start is called before the first frame update
    void Start()
    {
        cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
        activeTiles = new List<GameObject>();
        
        // With amtOfTilesOnScreen at 3, i < 3 always holds, so every opening tile uses prefab 0.
        for(int i=0; i<amtOfTilesOnScreen;i++){
            if (i < 3){
                SpawnBridge(0);
            }
            else{
                SpawnBridge();
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // After Start, spawnX is -20 + 3*17 = 31, so this fires once camera x - 20 > 31 - 51,
        // which means x > 0. Each spawn raises the threshold by 17.
        if (cameraTransform.position.x +safeZone > (spawnX - amtOfTilesOnScreen * tileLength))
        {
            SpawnBridge();
            // Spawning first keeps the list non-empty when the oldest tile is removed.
            DeleteTile();
        }
    }

    private void SpawnBridge(int preFabIndex = -1)
    {
        
        GameObject go;

        if (preFabIndex == -1 )
        {
          go = Instantiate(tilePrefabs[RandomPreFabIndex()]);
        }
        else
        {
           go = Instantiate(tilePrefabs[preFabIndex]);
        }

        go.transform.SetParent(transform);
        go.transform.position = Vector3.right * spawnX;
        spawnX += tileLength;
        activeTiles.Add(go);
    }

    private void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }

    private int RandomPreFabIndex()
    {
        if (tilePrefabs.Length <= 1)
        { return 0; }

        int randomIndex = lastPreFabIndex;

        // Rerolls until the index differs from the last random pick, so the same prefab never
        // comes up twice in a row.
        while (randomIndex == lastPreFabIndex)
        {
            randomIndex = Random.Range(0, tilePrefabs.Length);
        }

        lastPreFabIndex = randomIndex;

        return randomIndex;
    }

}
