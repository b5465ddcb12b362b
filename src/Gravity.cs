/*
 * Pushes the attached Rigidbody along y by the serialized gravity value on every physics step,
 * using AddForce's default force mode.
 */
using UnityEngine;

[RequireComponent((typeof(Rigidbody)))]
public class Gravity : MonoBehaviour
{
    [SerializeField]
    float gravity = -9.8f;

    Rigidbody body;

    void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    protected void FixedUpdate()
    {
        body.AddForce(new Vector3(0,gravity,0));
    }
}
