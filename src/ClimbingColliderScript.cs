/*
 * A climbing trigger zone that handles both the player's and the opponents' animals through their
 * parent objects. A non-man model entering stops the player and flags it to switch to the man,
 * while an opponent switches itself to the man at speed 2. A man-tagged model entering turns on
 * the climb animation and sends motion upward at speed 2. Leaving restores running and forward
 * motion.
 */
using UnityEngine;

public class ClimbingColliderScript : MonoBehaviour
{

    void OnTriggerEnter(Collider other)
    {

        // Colliders named OPPONENT or PLAYER are skipped. Every other collider must have a parent.
        if (other.gameObject.tag != "man")
        {
            if (other.gameObject.name.Contains("OPPONENT"))
            {
                return;
            }
            if (other.gameObject.name.Contains("PLAYER"))
            {
                return;
            }
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                var animal = other.transform.parent.GetComponent<AnimalsController>();
                // With speed 0 and inCollider true, later swaps keep the speed. manCanMove lets
                // the man branch of ChangeAnimal set speed 3.
                animal.speed = 0;
                animal.inCollider = true;
                animal.manCanMove = true;
            }
            else if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {
                var animal = other.transform.parent.GetComponent<OpponentAnimalController>();
                animal.ChangeToMan();
                animal.speed = 2;
            }
        }


        if (other.gameObject.tag == "man")
        {
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                var animal = other.transform.parent.GetComponent<AnimalsController>();
                other.GetComponent<Animator>().SetBool("climb", true);
                other.GetComponent<Animator>().SetBool("run", false);
                animal.speed = 2;
                animal.direction = Vector3.up;
                // Cleared so that swapping back to the man during the climb leaves the climbing
                // speed of 2 in place.
                animal.manCanMove = false;
            }
            if (other.transform.parent.GetComponent<OpponentAnimalController>())
            {

                var animal = other.transform.parent.GetComponent<OpponentAnimalController>();
                animal.speed = 2;
                animal.direction = Vector3.up;
                other.GetComponent<Animator>().SetBool("climb", true);
                other.GetComponent<Animator>().SetBool("run", false);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "man" && other.transform.parent.GetComponent<AnimalsController>())
        {
            var animal = other.transform.parent.GetComponent<AnimalsController>();
            other.GetComponent<Animator>().SetBool("run", true);
            other.GetComponent<Animator>().SetBool("climb", false);
            animal.direction = Vector3.forward;
            // Clearing inCollider lets the next swap set speed again.
            animal.inCollider = false;
        }
        if (other.gameObject.tag == "man" && other.transform.parent.GetComponent<OpponentAnimalController>())
        {
            var animal=other.transform.parent.GetComponent<OpponentAnimalController>();
            other.GetComponent<Animator>().SetBool("run", true);
            other.GetComponent<Animator>().SetBool("climb", false);
            animal.direction = Vector3.forward;
        }

        if (other.gameObject.tag != "man")
        {
             if (other.gameObject.name.Contains("OPPONENT"))
            {
                return;
            }
            if (other.gameObject.name.Contains("PLAYER"))
            {
                return;
            }
            // Only direction is reset here. inCollider stays as the man-exit branch left it.
            if (other.transform.parent.GetComponent<AnimalsController>())
            {
                
                other.transform.parent.GetComponent<AnimalsController>().direction = Vector3.forward;
            }
        }
    }
}
