/*
 * Makes any collider entering this trigger a child of this object, and unparents it on exit.
 */
using UnityEngine;

public class LinkItemToChild : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        other.transform.parent = transform;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        other.transform.parent = null ;
    }
}
