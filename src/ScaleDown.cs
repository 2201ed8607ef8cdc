using DG.Tweening;
using UnityEngine;

public class ScaleDown : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Shrinks to nothing over one second as soon as it spawns.
        transform.DOScale(new Vector3(0,0,0),1);
    }
}
