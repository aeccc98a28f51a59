/*
 * Moves this object by a fraction of the target's displacement since Start; with movementEffect
 * 0.5, a target moved 10 units shifts this 5.
 */
using UnityEngine;

public class LionFollower : MonoBehaviour
{
    public Transform target;
    [Range(0f, 1f)]
    public float movementEffect;

    Vector3 targetStartPos;
    Vector3 startPos;

    void Start()
    {
        targetStartPos = target.position;
        startPos = transform.position;
    }

    void Update()
    {
        transform.position = startPos + (target.position - targetStartPos) * movementEffect;
    }
}
