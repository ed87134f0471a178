using System;
using UnityEngine;

// One hand-made challenge board.
[Serializable]
public class Attacks
{
    public GameObject Level;
}
