/*
 * Spawns one pooled background sprite above the camera per call, choosing clouds or stars by how
 * high the terrain has been built, then swaps in a random sprite from the matching list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetailsManager : MonoBehaviour {
    public static DetailsManager instance;
    public int cloudHeight;
    public int starHeight;
    public int zPosition;
    public Transform minX;
    public Transform maxX;
    public List<Sprite> starSprites;
    public List<Sprite> cloudSprites;

    private void Start() {
        // Set in Start, so callers running earlier see null.
        DetailsManager.instance = this;
    }

    public void OnGenerateDetailForNextHeight()
    {
        int tamY = TerrainBuilder.instance.floorTamY;
        float y = Camera.main.transform.position.y;
        int mapCameraMaxY = (int)y + tamY;
        float x = UnityEngine.Random.Range(minX.position.x, maxX.position.x);
        // Y lands one to two floor heights above the camera: camera y 12.7 and tamY 5 give
        // mapCameraMaxY 17 and y from 17 to 21.
        Vector3 detailPos = new Vector3(x, mapCameraMaxY + UnityEngine.Random.Range(0, tamY), zPosition);

        string detailKey = string.Empty;
        Transform obj;
        // Both bounds are strict, so at currentFloor equal to cloudHeight or starHeight, or below
        // cloudHeight, nothing spawns.
        if (TerrainBuilder.instance.currentFloor > cloudHeight && TerrainBuilder.instance.currentFloor < starHeight)
        {
            detailKey = "nube_1";
            obj = PoolManager.Spawn(detailKey).trans;
            obj.gameObject.GetComponent<SpriteRenderer>().sprite = cloudSprites[UnityEngine.Random.Range(0, cloudSprites.Count)];
            obj.position = detailPos;
        }
        else if (TerrainBuilder.instance.currentFloor > starHeight)
        {
            detailKey = "estrella_1";
            obj = PoolManager.Spawn(detailKey).trans;
            obj.gameObject.GetComponent<SpriteRenderer>().sprite = starSprites[UnityEngine.Random.Range(0, starSprites.Count)];
            obj.position = detailPos;
        }
    }
}
