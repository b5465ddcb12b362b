/*
 * Scrolls a cloud sideways at a constant speed and wraps it to the opposite side once it passes
 * plus or minus _xLimit, which makes an endless loop.
 */
using UnityEngine;

public class CloudScrolling : MonoBehaviour
{
    private enum Direction
    {
        Left,
        Right
    }

    [SerializeField]
    private float _speed;

    [SerializeField]
    private float _xLimit;

    private Direction _direction = Direction.Right;

    void Update()
    {
        //Move clouds per the value in the field "Speed"   
        var newXPosition = _direction == Direction.Left ? gameObject.transform.position.x + _speed * Time.deltaTime : gameObject.transform.position.x - _speed * Time.deltaTime;
        gameObject.transform.position = new Vector3(newXPosition, gameObject.transform.position.y, gameObject.transform.position.z);

        // With the default Right direction, x decreases: with a limit of 20, a cloud that drops
        // below -20 jumps to +20. Left does the opposite, wrapping from above +_xLimit to
        // -_xLimit.
        if (_direction == Direction.Left)
        {
            if (gameObject.transform.position.x > _xLimit)
            {
                gameObject.transform.position = new Vector3(-_xLimit, gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }
        else
        {
            if (gameObject.transform.position.x < -_xLimit)
            {
                gameObject.transform.position = new Vector3(_xLimit, gameObject.transform.position.y, gameObject.transform.position.z);
            }
        }
    }
}
