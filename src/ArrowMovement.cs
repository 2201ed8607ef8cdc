using UnityEngine;

/// <summary>
/// Moves along its own local up axis at moveSpeed units per second.
/// </summary>
public class ArrowMovement : MonoBehaviour
{
    public float moveSpeed=100;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * moveSpeed * Time.deltaTime,Space.Self);
    }
}
