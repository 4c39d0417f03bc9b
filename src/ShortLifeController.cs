using UnityEngine;

/// <summary>
/// Destroys its object 1.25 real seconds after Start. A timeScale of 0 does not delay it.
/// </summary>
public class ShortLifeController : MonoBehaviour
{
    float alive;
    // Start is called before the first frame update
    void Start()
    {
        alive = Time.realtimeSinceStartup + 1.25f;
    }

    // Update is called once per frame
    void Update()
    {
        if (alive < Time.realtimeSinceStartup)
        {
            Destroy(gameObject);
        }
    }
}
