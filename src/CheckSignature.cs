/*
 * Sets isPassed once the cursor, flattened to z 0 in world space, comes within 0.5 units of this
 * object; nothing here clears it.
 */
using UnityEngine;

public class CheckSignature : MonoBehaviour {

    public Camera camera;
    public bool isPassed;

    private void Update()
    {
        Vector3 dir = camera.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        dir.z = 0;

        if(dir.magnitude < 0.5f)
        {
            isPassed = true;
        }
    }
}
