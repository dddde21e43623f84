/*
 * Spins this object about its z axis by Speed degrees every frame, so the turn rate follows the
 * frame rate.
 */
using UnityEngine;


public class UIRotateDirection : MonoBehaviour
{
    
    public	float Speed	= 0.0f;


    void Update()
    {
        gameObject.transform.Rotate(new Vector3(0, 0, 1), Speed);
    }
}
