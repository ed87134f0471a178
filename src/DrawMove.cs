/*
 * Moves the object with the mouse in world space and disables its button once the pointer is more
 * than 0.5 units from the drag's start, until release or exit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawMove : MonoBehaviour
{
    [SerializeField] private Button _button;


    private Vector2 moveto;
    private Vector2 dragStart = Vector2.zero;

    public void OnMouseDrag()
    {
        moveto = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // dragStart is zero while no drag has begun since the last release.
        if (_button.interactable && dragStart == Vector2.zero)
        {
            dragStart = moveto;
        }
        if (Vector2.Distance(dragStart, moveto) > .5f)
        {
            _button.interactable = false;
        }
        transform.position = moveto;
    }

    private void OnMouseUp()
    {
        StartCoroutine(ActiveButton());
    }
    private void OnMouseExit()
    {
        StartCoroutine(ActiveButton());
    }
    IEnumerator ActiveButton()
    {
        // Re-enabling waits for the end of the frame, so the button stays off for the rest of the
        // frame in which the mouse was released.
        yield return new WaitForEndOfFrame();
        dragStart = Vector2.zero;
        _button.interactable = true;
    }
}
