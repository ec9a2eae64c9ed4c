/*
 * Camera that trails a target, keeping the offset measured from the scene placement in Start. In
 * LateUpdate, after the target has moved, it closes lerpSpeed of the remaining gap each frame, so
 * 0.1 closes 10%.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private Vector3 offset;
    [Range(0, 1)][SerializeField] private float lerpSpeed;

    // Start is called before the first frame update
    void Start()
    {
        offset = transform.position - target.position;
    }

    private void LateUpdate()
    {
        Vector3 desiredPosition = target.position + offset;
        transform.position = Vector3.Lerp(transform.position, desiredPosition, lerpSpeed);
    }
}
