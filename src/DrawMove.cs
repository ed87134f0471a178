using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawMove : MonoBehaviour
{
    [SerializeField] private Button _button;


    private Vector2 moveto;
    private Vector2 v1 = Vector2.zero;

    public void OnMouseDrag()
    {
        moveto = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // v1 holds the drag start point; zero means no drag has begun since the last release.
        if (_button.interactable && v1 == Vector2.zero)
        {
            v1 = moveto;
        }
        // Once the drag passes 0.5 world units, the release stops counting as a button press.
        if (Vector2.Distance(v1, moveto) > .5f)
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
        yield return new WaitForEndOfFrame();
        v1 = Vector2.zero;
        _button.interactable = true;
    }
}
