using UnityEngine;

/// <summary>
/// Floating score marker that drifts up and fades out, then destroys itself after runTime seconds.
/// </summary>
public class PlusOne : MonoBehaviour
{
    MeshRenderer renderer;
    float randomX;
    float verticalSpeed = 4;
    float fadeTime = 1;
    float runTime = 2;

    void Start()
    {
        renderer = GetComponent<MeshRenderer>();
        // The int overload of Random.Range excludes the max, so randomX is only -1 or 0 and the
        // marker drifts left or not at all.
        randomX = UnityEngine.Random.Range(-1, 1);
    }

    void Update()
    {
        transform.position = new Vector3(transform.position.x + (randomX * Time.deltaTime), transform.position.y + (verticalSpeed * Time.deltaTime) ,transform.position.z);
        Color colorChange = renderer.material.color;
        // Alpha drops by 1 per fadeTime second, so it reaches zero after 1 s while the object
        // lives for 2 s.
        colorChange.a -= Time.deltaTime / fadeTime;
        renderer.material.color = colorChange;
        runTime -=Time.deltaTime;
        if(runTime <= 0){
            Destroy(gameObject);
        }
    }
}
