/*
 * The opponents' version of a breakable obstacle. On layer 8 it becomes a trigger and knocks its
 * children forward before shrinking them. On layer 9 it stops the opponent and runs its timed
 * elephant swap.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class ObstacleScriptForOpponent : MonoBehaviour
{
    float[] ypos;
    // Start is called before the first frame update
    void Start()
    {
        
    }



    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.layer == 8)
        {
            StartCoroutine(AddForceToObstacles());
        }


        if (col.gameObject.layer == 9)
        {

            var animal = col.transform.parent.GetComponent<OpponentAnimalController>();
            animal.speed = 0;
            // The coroutine runs on this obstacle's MonoBehaviour, so it stops if this object is
            // disabled or destroyed.
            StartCoroutine(animal.ChangeAnimal(2));
        }
    }
    

    IEnumerator AddForceToObstacles()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetComponent<Collider>().isTrigger = true;
            // Applies an impulse of 5 along world forward to each child's Rigidbody.
            transform.GetChild(i).GetComponent<Rigidbody>().AddForce(Vector3.forward* 5, ForceMode.Impulse);
           
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).transform.DOScale(new Vector3(0, 0, 0), 2);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    
}
