using UnityEngine;
using UnityEngine.UI;

// A board's map: its two grids of cells and the board's GameController.
public class Map : MonoBehaviour
{
    public GameObject Grid1;
    public GameObject Grid2;
    public GridLayoutGroup GridLayoutGroup1;
    public GridLayoutGroup GridLayoutGroup2;
    public GameController GcTrll;
}
