/*
 * Sits on a child of the player. While it overlaps an obstacleParent trigger, it holds the
 * player's speed at 0 and inCollider true, so animal swaps leave speed alone.
 */
using UnityEngine;

public class ObstacleCollision : MonoBehaviour
{
    float currentSpeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {
            currentSpeed = transform.parent.GetComponent<AnimalsController>().speed;
            transform.parent.GetComponent<AnimalsController>().speed = 0;
            AnimalsController.instance.inCollider = true;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {

            transform.parent.GetComponent<AnimalsController>().speed = 0;
            // Repeated every physics step, so any speed set during the overlap is zeroed again.
            AnimalsController.instance.inCollider = true;

        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("obstacleParent"))
        {
            print("Exit from parent");
            // Only the flag is cleared. Speed stays 0 until an animal swap or another script sets
            // it.
            AnimalsController.instance.inCollider = false;
        }
    }
}
