/*
 * Moves the camera after the player's animalsParent during the race. Once finishReached is set, it
 * swings the camera to a fixed spot near the finish line while looking at the animals. It also
 * gives a short DOTween position shake on each animal swap.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    [HideInInspector]
    public bool followAnimal=true;
    public Vector3 offset ;
    Transform animalsParent;
    [HideInInspector]
    public bool finishReached;
    [HideInInspector]
    public bool elephantShake;
    Transform finishLine;
    
    void Start()
    {
        animalsParent = GameObject.FindGameObjectWithTag("animalsParent").transform;
        finishLine = GameObject.FindGameObjectWithTag("finishLine").transform;
        
    }

    void LateUpdate()
    {
        
        if(followAnimal)
        {
        // A lerp factor of Time.deltaTime * 2 closes about 3% of the gap per 0.016 s frame, so the
        // camera trails behind.
        transform.position = Vector3.Lerp(transform.position,animalsParent.position + offset,Time.deltaTime*2);
        }
    }
    void FixedUpdate()
    {
        if(finishReached)
        {
       followAnimal = false;
       transform.LookAt(animalsParent);
       Vector3 posToReach=new Vector3(2,finishLine.position.y,finishLine.position.z+5);
       transform.position = Vector3.Lerp(transform.position,posToReach,Time.deltaTime);
        }


    }
   public void AnimalChangeCamShake()
   {
       transform.DOShakePosition(0.5f,new Vector3(0.1f,.1f,0),10,90);
   }
   public void ElephantCamShake()
   {
       
   }
    public void BirdCamShake()
    {
        
    }
}
