/*
 * Moves the object back and forth forever between its starting position and targePosition, each
 * leg taking about duration seconds, and draws the path as a gizmo when the object is selected in
 * the editor.
 */
using UnityEngine;

namespace LorvoNia
{
    public class ELMEVEX_CameraMovement : MonoBehaviour
    {
        [SerializeField] private Vector3 targePosition;
        
        private Vector3 startPostion;

        [SerializeField] private float duration = 25;
        /// <summary>
        /// The start position is captured once, and each leg waits for the previous one through
        /// yield return StartCoroutine.
        /// </summary>
        private System.Collections.IEnumerator Start()
        {
            startPostion = transform.position;
            while (true)
            {
                    yield return StartCoroutine(MoveCamera(startPostion, targePosition));
                    yield return StartCoroutine(MoveCamera(targePosition, startPostion));
            }
        }
        private System.Collections.IEnumerator MoveCamera(Vector3 startPoint,Vector3 targetPoint)
        {
            float i = 0;
            // rate is the fraction of a leg covered per second; with duration 25, i grows by 0.04
            // per second, so a leg lasts 25 seconds.
            float rate = 1 / duration;
            while (i < 1)
            {
                // i can overshoot 1 on the last frame, but Vector3.Lerp clamps t, so the object
                // ends exactly at targetPoint.
                i += Time.deltaTime * rate;
                transform.position = Vector3.Lerp(startPoint,targetPoint, i);
                yield return null;
            }
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position,0.3f);
            Gizmos.DrawLine(transform.position, targePosition);
            Gizmos.DrawWireSphere(targePosition, 0.3f);
        }
    }
}
