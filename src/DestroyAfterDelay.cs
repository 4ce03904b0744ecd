/*
 * Removes its GameObject two seconds after Start runs.
 */
using UnityEngine;

public class DestroyAfterDelay : MonoBehaviour
{
    void Start()
    {
        Destroy(gameObject, 2f);
    }

    void Update()
    {
    }
}
