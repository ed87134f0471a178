using UnityEngine;
using UnityEngine.UI;

// The colour mark of a colour-again start.
public class FixColor : MonoBehaviour
{
    public Image Color2;
}
