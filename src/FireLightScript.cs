/*
 * Flickers a light each frame by sampling Perlin noise at a random x and the current time, then
 * mapping it onto the min–max intensity range.
 */
using UnityEngine;

public class FireLightScript : MonoBehaviour {
    public Light fireLight;
    public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;
    private float random;

    // Update is called once per frame
    void Update()
    {
        random = Random.Range(0.0f, 150.0f);
        float noise = Mathf.PerlinNoise(random, Time.time);
        fireLight.GetComponent<Light>().intensity = Mathf.Lerp(minIntensity, maxIntensity, noise);
    }
}
