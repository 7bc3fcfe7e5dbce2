/*
 * Copies the main camera's rotation onto this object every frame.
 */
using UnityEngine;

public class BillBoard : MonoBehaviour
{

 


    void Start()
    {

    }




    void Update()
    {
        transform.rotation = Camera.main.transform.rotation;
    }
}
