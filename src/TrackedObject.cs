/*
 * Follows a parent at its starting local offset without staying its child. Awake records the
 * offset and detaches; LateUpdate briefly re-parents to apply the offset, then detaches again.
 */
using UnityEngine;

public class TrackedObject : MonoBehaviour
{
    public Transform parent;
    private Vector3 localPosition;
    private Quaternion localRotation;
    public bool dropped;

    private void Awake()
    {
        localPosition = transform.localPosition;
        localRotation = transform.localRotation;
        transform.parent = null;
    }

    private void LateUpdate()
    {
        if (parent == null)
        {
            // Goes away with a destroyed parent; an inactive parent root only deactivates it, and
            // dropped stops the following.
            Destroy(gameObject);
            return;
        }

        if (parent.root.gameObject.activeSelf == false)
        {
            gameObject.SetActive(false);
            return;
        }

        if (!dropped)
        {
            transform.parent = parent;

            transform.localPosition = localPosition;
            transform.localRotation = localRotation;

            transform.parent = null;
        }
    }
}
