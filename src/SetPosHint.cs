using System.Collections.Generic;
using UnityEngine;

// A hint line: its LineRenderer runs through the PosHint cells in the hint's colour.
public class SetPosHint : MonoBehaviour
{
    public List<RectTransform> PosHint = new List<RectTransform>();
    LineRenderer mLineRenderer;

    void Awake()
    {
        mLineRenderer = GetComponent<LineRenderer>();
    }

    public void SetColor(Color32 color)
    {
        // Set before the hint is first shown, so its Awake may not have run yet.
        LineRenderer line = GetComponent<LineRenderer>();
        line.startColor = line.endColor = color;
    }

    void Update()
    {
        mLineRenderer.positionCount = PosHint.Count;
        for (int i = 0; i < PosHint.Count; i++)
        {
            mLineRenderer.SetPosition(i, PosHint[i].position);
        }
    }
}
