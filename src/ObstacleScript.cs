/*
 * A breakable obstacle that reacts to the player's animal colliders. A collider on layer 8 knocks
 * the child pieces away with sounds, shrinks them and disables this trigger; if the player was
 * blocked, it also resumes movement at a speed chosen by model name. A collider on layer 9 blocks
 * the player by zeroing speed and setting inCollider.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ObstacleScript : MonoBehaviour
{
    AnimalsController animalsController;
    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.name.Contains("PLAYER"))
        {
            return;
        }

        // Cached in a field, so a later trigger whose collider lacks such a parent reuses the last
        // controller found.
        if (col.transform.parent.GetComponent<AnimalsController>())
        {
            animalsController = col.transform.parent.GetComponent<AnimalsController>();
        }


        if (col.gameObject.layer == 8)
        {

            StartCoroutine(AddForceToObstacles());
            // Disabling the trigger means the break happens only once.
            GetComponent<Collider>().enabled = false;

            if (animalsController.inCollider)
            {
                animalsController.inCollider = false;
                // Elephant resumes at 1.5 and Moose at 2.5. Any other model keeps its current
                // speed.
                if (col.gameObject.name.Contains("Elephant"))
                {
                    animalsController.speed = 1.5f;
                }
                else if (col.gameObject.name.Contains("Moose"))
                {
                    animalsController.speed = 2.5f;
                }
            }


        }
        if (col.gameObject.layer == 9)
        {
            if (animalsController != null)
            {
                animalsController.inCollider = true;
                animalsController.speed = 0;

            }
        }

    }

    IEnumerator AddForceToObstacles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Each child needs a Rigidbody. The impulse is (0, 3, 3), up and forward.
            transform.GetChild(i).GetComponent<Rigidbody>().AddForce(new Vector3(0, 1, 1) * 3, ForceMode.Impulse);
            // The sound is picked inside the loop, so it plays once per child piece. Names with no
            // match play nothing.
            if (gameObject.name.Contains("TRUNK"))
            {
                PlaySound(SoundManager.instance.wood);
            }
            else if (gameObject.name.Contains("ROCK"))
            {
                PlaySound(SoundManager.instance.stone);
            }
            else if (gameObject.name.Contains("CART"))
            {
                PlaySound(SoundManager.instance.cart);
            }
            else if (gameObject.name.Contains("DRUM"))
            {
                PlaySound(SoundManager.instance.drum);
            }
            else if (gameObject.name.Contains("Road"))
            {
                PlaySound(SoundManager.instance.drum);
            }



        }
        yield return new WaitForSeconds(0.1f);
        // After 0.1 s, each piece shrinks to zero over 2 s.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).transform.DOScale(new Vector3(0, 0, 0), 2);
        }
    }
    void PlaySound(AudioClip clip)
    {
        SoundManager.instance.PlayClip(clip);
    }
}
