/*
 * Main camera culls cullLayer beyond 15 units; zeros keep other layers' far plane.
 */
using UnityEngine;

public class LayerUtility : MonoBehaviour
{
    public int cullLayer;

    private void Start()
    {
        float[] dist = new float[32];
        dist[cullLayer] = 15.0f;
        Camera.main.layerCullDistances = dist;
    }
}
