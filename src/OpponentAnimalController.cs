/*
 * Runs an opponent racer whose children 1 to 7 are animal models shown one at a time, with child 0
 * always left on. Each frame it moves along direction at speed, and speed stays 0 until
 * InGameManager calls InitialOpponentMove. Tagged trigger zones swap in the matching animal on
 * entry. On exit they start ChangeToTiger, which returns to child 1 at tiger speed after a short
 * random delay. At the finish it stops, idles its visible model and raises the shared count that
 * the player reads.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class OpponentAnimalController : MonoBehaviour
{
    public float speed;
    bool isAnimalChanged;
    Animator tigerAnimator;
    public ParticleSystem changeEffect;
    public ParticleSystem speedEffect;
    float tigerSpeed = 5;
    float elephantSpeed = 0.5f;
     private float sharkspeed=2.5f;
     float waterSpeed=1;
    public Vector3 direction;
    Animator manAnimator;
    public bool toElephant=true;
    void Start()
    {
        tigerAnimator = transform.GetChild(0).GetComponent<Animator>();
        direction=Vector3.forward;
        manAnimator=transform.GetChild(6).GetComponent<Animator>();
    }
    public void InitialOpponentMove()
    {
        speed=tigerSpeed;
    }
    void Update()
    {
        transform.Translate(direction*speed*Time.deltaTime);
    }

    public IEnumerator ChangeAnimal(int index)
    {
        // Random.Range with floats includes both ends. It waits 0.5 to 2.5 s and shows the given
        // child at speed 0.5. After another 0.5 to 3 s, it returns to child 1 at speed 5.
        yield return new WaitForSeconds(Random.Range(0.5f,2.5f));

        DeactivateAllAnimals(index);
        speed = elephantSpeed;
        yield return new WaitForSeconds(Random.Range(0.5f,3));
        DeactivateAllAnimals(1);
        speed = tigerSpeed;
    }
    /// <summary>
    /// Unlike the player's ActivateAnimal, index here is the child index itself, so it must be
    /// below childCount.
    /// </summary>
    private void DeactivateAllAnimals(int index)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i != 0)
            {
              transform.GetChild(i).gameObject.SetActive(false);  
            }
        }
        changeEffect.Play();
        transform.GetChild(index).gameObject.SetActive(true);
    }
    public void ChangeToShark()
    {
        // Speed is left as it was.
        DeactivateAllAnimals(3);
        

    }
    IEnumerator ChangeToTiger()
    { 
        yield return new WaitForSeconds(Random.Range(0.5f,1f));
        DeactivateAllAnimals(1);
        speed = tigerSpeed;
    }
    public void ChangeToBird()
    {
        DeactivateAllAnimals(4);
        speed=2;
        
    }
    public void ChangeToSnake()
    {
        DeactivateAllAnimals(5);
        speed=2;
        
    }
     public void ChangeToMan()
    {
        DeactivateAllAnimals(6);
        speed=2;
        
    }
    public void ChangeToSpider()
    {
        DeactivateAllAnimals(7);
        speed=2;
        
        
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("finishLine"))
        {
            speed = 0;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i != 0)
                {
                    if(transform.GetChild(i).gameObject.activeSelf==true)
                    {
                        transform.GetChild(i).GetComponent<Animator>().SetBool("isIdle",true);
                    }

                }
            }
            // Each opponent crossing adds one. The player wins only if this is still 0 when the
            // player finishes.
            InGameManager.instance.SetAnimalPosition();
        }
        if (other.gameObject.tag == "water") ChangeToShark();
        if (other.gameObject.tag == "air") ChangeToBird();
        if (other.gameObject.tag == "snakeSpace") ChangeToSnake();
        if (other.gameObject.tag == "spiderPlace") ChangeToSpider();
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "water")
        {
            StartCoroutine(ChangeToTiger());
        }
        if(other.gameObject.tag == "air")
        {
            StartCoroutine(ChangeToTiger());
        }
        if(other.gameObject.tag == "snakeSpace")
        {
            StartCoroutine(ChangeToTiger());
        }
        if(other.gameObject.tag == "height")
        {
            StartCoroutine(ChangeToTiger());
            // Restores forward motion after the climbing zone turned it upward.
            direction=Vector3.forward;
        }
         if(other.gameObject.tag == "spiderPlace")
        {
            StartCoroutine(ChangeToTiger());
        }
    }
    void PlayChangeEffect()
    {
        changeEffect.Play();
        
    }
    
}
