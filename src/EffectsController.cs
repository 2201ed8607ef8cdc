/*
 * Holds the animal-swap and celebration particle systems. The first instance to run Start becomes
 * the static instance.
 */
using UnityEngine;

public class EffectsController : MonoBehaviour
{
    public ParticleSystem changefx;
    public ParticleSystem celebrationEffect;
    public static EffectsController instance;
    void Start()
    {
        if(!instance)
        {
            instance=this;
        }
    }

    
    void Update()
    {
        
    }
}
