using UnityEngine;

// A dot that moves the line on along its arrow to SlideTo.
public class SlideDot : MonoBehaviour
{
    public int rotationValue;
    public int valueOfBitMap;
    public GameObject SlideTo;
    [SerializeField] private Transform Arrow;

    public void FixRotation()
    {
        Arrow.localEulerAngles = new Vector3(0f, 0f, rotationValue);
    }
}
