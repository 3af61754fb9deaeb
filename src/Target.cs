/*
 * Marks its object as a target on wake by setting its tag and turning its required collider into a
 * trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Target : MonoBehaviour
{
    Collider myCollider;

    private void Awake()
    {
        transform.tag = GameSettings.TARGET_TAG;
        myCollider = GetComponent<Collider>();

        if (myCollider != null)
        {
            myCollider.isTrigger = true;
        }
        else
        {
            Debug.LogError("We couldn't find a collider on a target game object.\nPlease make sure that you check it.");
        }
    }
}
