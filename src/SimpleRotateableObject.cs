/*
 * Spins an object at a constant rate around an axis chosen once in Start. The speed is either
 * minRotationSpeed or a random value between min and max. The axis is one of the signed local
 * axes, since Rotate uses Space.Self by default, or a random direction.
 */
using UnityEngine;

public class SimpleRotateableObject : MonoBehaviour
{
    public enum ROTATION_AXIS
    {
        X,
        MINUS_X,
        Y,
        MINUS_Y,
        Z,
        MINUS_Z,
        RANDOM,
    }

    public ROTATION_AXIS rotationAxis; // the axis around which this object will rotate

    /// <summary>
    /// If it it true, the script will generate a random rotation based on the min and max rotation values.
    /// </summary>
    public bool randomSpeed;

    private float currentRotationSpeed = 60.0f; // the speed at which this object rotates

    public float minRotationSpeed = 30.0f;
    public float maxRotationSpeed = 60.0f;

    private Vector3 rotationDirection = Vector3.up; // the direction of the rotation


    // Use this for initialization
    void Start()
    {
        // setup rotation speed
        if (randomSpeed)
        {
            // Random.Range with floats includes both ends; for example, min 30 and max 60 gives
            // any speed from 30 to 60 degrees per second.
            currentRotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
        }
        else
        {
            // Without randomSpeed, maxRotationSpeed is not used.
            currentRotationSpeed = minRotationSpeed;
        }

        // setup rotation axis
        switch (rotationAxis)
        {
            case ROTATION_AXIS.X:
                rotationDirection = Vector3.right;
                break;
            case ROTATION_AXIS.MINUS_X:
                rotationDirection = -Vector3.right;
                break;
            case ROTATION_AXIS.Y:
                rotationDirection = Vector3.up;
                break;
            case ROTATION_AXIS.MINUS_Y:
                rotationDirection = -Vector3.up;
                break;
            case ROTATION_AXIS.Z:
                rotationDirection = Vector3.forward;
                break;
            case ROTATION_AXIS.MINUS_Z:
                rotationDirection = -Vector3.forward;
                break;
            // Each component is drawn separately in -1..1 and the vector is not normalized, so the
            // actual speed scales with its length, from near 0 up to about 1.73 times
            // currentRotationSpeed.
            case ROTATION_AXIS.RANDOM:
                // ok this isn't really random
                rotationDirection = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
                break;
        }
    }

    /// <summary>
    /// Multiplying by Time.deltaTime gives degrees per second; for example, 60 at 30 fps turns 2
    /// degrees per frame.
    /// </summary>
    void Update()
    {
        // rotate this object
        transform.Rotate(rotationDirection * currentRotationSpeed * Time.deltaTime);
    }
}
