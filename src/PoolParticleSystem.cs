/*
 * Shows a pooled effect at a position and returns it to its pool after a set lifetime, which Awake
 * takes from setDuration or from the longest particle duration on this object and its children.
 */
using UnityEngine;

[RequireComponent(typeof(PoolObject))]
public class PoolParticleSystem : MonoBehaviour
{
    private PoolObject myPoolObject;
    private float lifeTime;

    public bool customDuration = false;
    public float setDuration = 5f;

    private void Awake()
    {
        myPoolObject = GetComponent<PoolObject>();

        if(!customDuration)
        {
            ParticleSystem[] poolParticleSystem = GetComponentsInChildren<ParticleSystem>();

            //get the most life time
            for (int i = 0; i < poolParticleSystem.Length; i++)
            {
                // lifeTime starts at 0, so durations 2 and 3.5 give 3.5; with no particle systems
                // it stays 0.
                if (poolParticleSystem[i].main.duration > lifeTime)
                {
                    lifeTime = poolParticleSystem[i].main.duration;
                }
            }
        }
        else
        {
            lifeTime = setDuration;
        }
        
    }

    public void EnableParticle(Vector3 position)
    {
        transform.position = position;
        myPoolObject.ActivatePoolObject();


        // Invoke finds the method by name, so renaming DisableParticle breaks the return to the
        // pool.
        Invoke("DisableParticle", lifeTime);
    }

    private void DisableParticle()
    {
        myPoolObject.DisablePoolObject();

    }
}
