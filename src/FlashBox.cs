/*
 * Pulses a highlight while enabled. Update advances a timer that wraps every duration seconds and
 * drives scale and sprite alpha from the distance to the cycle midpoint, while EnableLight toggles
 * the effect, the light sprite and the finger object.
 */
using UnityEngine;

public class FlashBox : MonoBehaviour
{
    public UISprite light;
    public GameObject goFinger;
    public float start = 1f;
    public float end = 1f;
    public float duration = 1f;

    private float time;
    private bool showLight;
    // Use this for initialization
    void Start()
    {
        time = 0f;
        showLight = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (showLight)
        {
            time = time + Time.deltaTime;
            if (time >= duration)
            {
                time = time - duration;
            }

            // a falls from duration/2 at the cycle edges to 0 at the midpoint, so with start 0.8,
            // end 1.2 and duration 2 at time 0.5, a is 0.5, the scale is 1.0 and the alpha is 0.5.
            float a = Mathf.Abs(time - duration / 2f);
            float value = end - (end - start) * a / (duration / 2f);
            transform.localScale = new Vector3(value, value, 0f);

            light.color = new Color(light.color.r, light.color.g, light.color.b, 1f - a / (duration / 2f));
        }
    }

    public void EnableLight(bool enable)
    {
        showLight = enable;
        if (!enable)
        {
            transform.localScale = Vector3.one;
        }
        light.gameObject.SetActiveRecursively(enable);
        goFinger.SetActiveRecursively(enable);
    }
}
