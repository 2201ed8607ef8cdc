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
        transform.Translate(new Vector3(0, 1, 0) * moveSpeed * Time.deltaTime,Space.Self);
    }
}
