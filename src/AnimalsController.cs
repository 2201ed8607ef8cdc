/*
 * Drives the player's racer: a parent object whose children are animal models, with child 0 always
 * left on and children 1 to 8 swapped in one at a time. Each frame it moves along direction at
 * speed. ChangeAnimal picks a model and, unless an obstacle or climbing zone has set inCollider,
 * also a new speed. Other scripts write speed, direction, inCollider and manCanMove directly, so
 * these fields are shared state. Speed stays 0 until InGameManager calls InitialAnimalMove, and
 * the finish trigger stops the run and picks win or fail from the opponents' finish count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimalsController : MonoBehaviour
{
    public float speed;
    private float tigerSpeed=6;
     private float elephantSpeed=0.5f;
     private float sharkspeed=1f;
    Rigidbody rb;
    /// <summary>
    /// Only the first instance to run Start sets this; later instances leave it unchanged.
    /// </summary>
    public static AnimalsController instance;
    Animator tigerAnimator;
    CameraFollow cameraFollow;
    /// <summary>
    /// True while an obstacle or climbing zone holds the animal. While it is true, ChangeAnimal
    /// swaps only the model and keeps the current speed.
    /// </summary>
    public bool inCollider;
    [HideInInspector]
    public Vector3 direction;
    Animator manAnimator;
    /// <summary>
    /// Set by the climbing zone when a non-man model stops there, and cleared once the man starts
    /// climbing. While it is set, switching to the man moves at half tiger speed.
    /// </summary>
    [HideInInspector]
    public bool manCanMove; 
    
    /// <summary>
    /// Counts speed-changing swaps. On every third swap it resets and AdMander.Instance.BtnClick is
    /// called.
    /// </summary>
    int animalChangeCount=0;
    

    void Start()
    {
        if (!instance)
        {
            instance = this;
        }

        rb = GetComponent<Rigidbody>();
        tigerAnimator = transform.GetChild(0).GetComponent<Animator>();
        cameraFollow= FindObjectOfType<CameraFollow>();
        direction=Vector3.forward;
        // Child 6 is the man model, which matches ActivateAnimal(5) showing child index + 1.
        manAnimator=transform.GetChild(6).GetComponent<Animator>();
        // The player stays still until InitialAnimalMove sets tiger speed.
        speed=0;
    }
    public void InitialAnimalMove()
    {
        speed=tigerSpeed;
        SoundManager.instance.bgAudioSource.enabled=true;
    }
    void Update()
    {
        // The move is in local space. At tigerSpeed 6 and a 0.02 s frame, the animal advances 0.12
        // units.
        transform.Translate(direction*speed*Time.deltaTime);
        // Keeps height between 0 and 5.2, which caps upward climbing movement.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, 0, 5.2f), transform.position.z);
    }
    public void ChangeAnimal(string animalName)
    {

        // While the animal is blocked, a swap must not restart motion, so only the model changes.
        if(inCollider)
        {
            ChangeWithoutSpeed(animalName);
        }
        else
        {
           ChangeWithSpeed(animalName); 
        }
        
        
    }
    void ChangeWithoutSpeed(string name)
    {
        switch (name)
        {
             case "tiger":
                ActivateAnimal(0);
                break;
            case "elephant":
                ActivateAnimal(1);
                break;
            case "shark":
                ActivateAnimal(2);
                break;
                case "bird":
                ActivateAnimal(3);
               
                break;
                case "snake":
                ActivateAnimal(4);
                
                break;
                case "man":
                ActivateAnimal(5);
              manAnimator.SetBool("run", true);
            manAnimator.SetBool("climb", false);
            
            if(manCanMove)
            {
                
                // Applies only after the climbing zone set manCanMove. Speed 3 (6 / 2) carries the
                // man on until the man-tagged climbing trigger takes over.
                speed=tigerSpeed/2;
            }
            
                
                break;
                 case "spider":
                 ActivateAnimal(6);
                break;
                 case "moose":
                 ActivateAnimal(7);
                break;

            default:
                break;
        }

    }
    void ChangeWithSpeed(string name)
    {
        // Trace: the counter goes 1, 2, then 3, which triggers the call and resets it to 0. Swaps
        // made while blocked are not counted.
        animalChangeCount++;
        if(animalChangeCount>=3)
        {
            animalChangeCount=0;
            
            AdMander.Instance.BtnClick("ChangeAnimal");
        }
        switch (name)
        {
             case "tiger":
                ActivateAnimal(0);
                speed=tigerSpeed;
                break;
            case "elephant":
                ActivateAnimal(1);
                speed=elephantSpeed;
                break;
            case "shark":
                // The shark keeps whatever speed the previous animal had.
                ActivateAnimal(2);
                
                break;
                case "bird":
                ActivateAnimal(3);
                speed=tigerSpeed/2;
                break;
                case "snake":
                ActivateAnimal(4);
                speed=tigerSpeed/2;
                break;
                case "man":
                ActivateAnimal(5);
                speed=tigerSpeed/2;
                manAnimator.SetBool("run", true);
                manAnimator.SetBool("climb", false);
                
                break;
                 case "spider":
                ActivateAnimal(6);
                speed=2;
                break;
                 case "moose":
                ActivateAnimal(7);
                speed=2.5f;
                break;

            default:
                break;
        }

    }
    void ActivateAnimal(int index)
    {
        // Hides every child except child 0, then shows child index + 1, so index must stay below
        // childCount - 1.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i != 0)
                transform.GetChild(i).gameObject.SetActive(false);
        }
        transform.GetChild(index + 1).gameObject.SetActive(true);
        // Requires an EffectsController on this same object.
        GetComponent<EffectsController>().changefx.Play();
        cameraFollow.AnimalChangeCamShake();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("finishLine"))
        {
            UIManager.instance.animalButtons.SetActive(false);
            speed = 0;
            cameraFollow.finishReached = true;
            SoundManager.instance.bgAudioSource.enabled=false;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (i != 0)
                {
                    // Only the visible model gets the idle animation.
                    if(transform.GetChild(i).gameObject.activeSelf==true)
                    {
                        transform.GetChild(i).GetComponent<Animator>().SetBool("isIdle",true);
                    }

                }
            }

            StartCoroutine(WinOrFailed());
        }
    }

    IEnumerator WinOrFailed()
    {
        // animalPosition counts opponents that reached the finish first, so 0 means the player
        // won. A win waits 2.5 s for the celebration before showing the UI; a loss shows at once.
        if (InGameManager.instance.GetAnimalPosition() < 1)
        {
            EffectsController.instance.celebrationEffect.Play();
            PlaySound(SoundManager.instance.victory);
            yield return new WaitForSeconds(2.5f);
            UIManager.instance.ShowLevelCompleteUI();
        }
        else
        {
            UIManager.instance.ShowLevelFailedUI();
            PlaySound(SoundManager.instance.lose);
        }
    }
    void PlaySound(AudioClip clip)
    {
        SoundManager.instance.PlayClip(clip);
    }
}
