using UnityEngine;

/// <summary>
/// Moves steadily and snaps back to its start position when it touches another "boat"-tagged
/// trigger.
/// </summary>
public class boat : MonoBehaviour
{


    public Vector3 abc;


    // Use this for initialization
    void Start()
    {
        abc = transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        // Translate uses local axes, so the motion follows the object's own down direction at 8
        // units per second.
        transform.Translate(Vector3.down * Time.deltaTime * 8.0f);

    }

    void OnTriggerEnter(Collider other)
    {


        if (other.gameObject.tag == "boat")
        {
            Debug.Log("adyuuu");
            transform.position=abc;
        }

    }
}
