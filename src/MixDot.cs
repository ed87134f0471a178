using UnityEngine;

// A cell where two colours meet and the mixed colour goes on.
public class MixDot : MonoBehaviour
{
    public DotController ObjColor_DotCtrll;
    public GameObject ObjButton;
}
