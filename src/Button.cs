/*
 * Flags itself pressed on mouse click and records its start position; GameManager polls IsPressed
 * and clears it after acting.
 */
using UnityEngine;

public class Button:MonoBehaviour
{
    public Vector3 intialPos;

    public bool IsPressed;

    Ray ray;
    RaycastHit hit;


    public SoundManager soundM;

    private void Start()
    {
        intialPos = gameObject.transform.position;
        IsPressed = false;
    }

    void Update()
    {

    }
    private void OnMouseDown()
    {
        if (!IsPressed)
        {
            IsPressed = true;
        }
    }

}
