/*
 * Holds interaction data: interacting hides this object, and talking logs its message.
 */
using UnityEngine;

public class Interactables : MonoBehaviour
{
    public bool entrable, talks;
    public string message;
    public Animator anim;
    public void doInteraction()
    {
        gameObject.SetActive(false);
    }
    public void talk()
    {
        Debug.Log(message);
    }
}
