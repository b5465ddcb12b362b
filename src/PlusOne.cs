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
        // The float overload of Random.Range gives randomX anywhere from -1 to 1, so the
        // marker drifts left or right.
        randomX = UnityEngine.Random.Range(-1f, 1f);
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
