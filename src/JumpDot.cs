using UnityEngine;

// A pair of cells: a line that enters one end goes on from the other. Jump1 holds the second end.
public class JumpDot : MonoBehaviour
{
    public GameObject Jump1;
    public GameObject ObjJump1;
    public GameObject ObjJump2;
    public GameObject ObjBtnJump1;
    public GameObject ObjBtnJump2;
}
