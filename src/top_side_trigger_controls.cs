/*
 * Marks the parent falcon_controls top side as triggered when a non-Player collider enters.
 */
using UnityEngine;

public class top_side_trigger_controls : MonoBehaviour 
{
    void OnTriggerEnter2D(Collider2D other) 
    {
        if(!other.CompareTag("Player"))
        {
            transform.parent.GetComponent<falcon_controls>().topSideTriggered = true;
        }
    }
}
