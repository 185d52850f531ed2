using UnityEngine;

// this just destroys the bullet after some time to free memory/space
public class BulletDestroyScript : MonoBehaviour
{
    public float secBeforeToDestroy = 2f;

    void OnEnable()
    {
        // Deactivates rather than destroys, so the same bullet can be re-enabled and restarts this
        // timer.
        Invoke("Destroy", secBeforeToDestroy);
    }

    void Destroy()
    {
        gameObject.SetActive(false);
    }
    void OnDisable()
    {
        // Cancels the pending call so an early disable does not carry over into the next enable.
        CancelInvoke();
    }
}
