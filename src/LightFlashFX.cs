/*
 * Creates a light at a position that dims each frame and destroys its own object once dark; Create
 * builds the object, the light and the fading component together.
 */
using UnityEngine;

/// <summary>
/// A flash of light that fades out and destroys itself.
/// </summary>
public class LightFlashFX : MonoBehaviour
{
    private const float FADE_SPEED = 4f;

    private Light _light;

    void Awake()
    {
        useGUILayout = false;
    }

    void Update()
    {
        // At 4 per second, a light of intensity 1 goes dark after 0.25 s, about 8 frames at 30 per
        // second.
        _light.intensity -= FADE_SPEED * Time.deltaTime;
        if (_light.intensity <= 0) {
            Destroy(gameObject);
        }
    }

    public static void Create(Vector3 position, Color color, float range)
    {
        GameObject go = new GameObject("LightFlashFX");
        go.transform.position = position;
        Light light = go.AddComponent<Light>();
        light.color = color;
        light.range = range;
        // The light is handed over here, before the component's first Update reads it.
        go.AddComponent<LightFlashFX>()._light = light;
    }
}
