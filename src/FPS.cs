/*
 * Shows a frame rate in a TextMesh Pro label, averaged over each updateInterval of game time.
 */
using UnityEngine;
using TMPro;

public class FPS : MonoBehaviour {
    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
    float timeleft; // Left time for current interval
    
    [SerializeField]
    private TextMeshProUGUI FPSText;

    public float updateInterval = 0.5f;

    // Use this for initialization
    void Start() {
        timeleft = updateInterval;
    }

    // Update is called once per frame
    void Update() {
        timeleft -= Time.deltaTime;
        // Time.deltaTime is already scaled, so dividing timeScale by it gives the real per-frame
        // rate. At 60 fps over 0.5 s, about 30 samples near 60 sum to about 1800, which averages
        // to 60.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if(timeleft <= 0.0) {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            string format = System.String.Format("{0:F2} FPS", fps);
            FPSText.text = format;

            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
