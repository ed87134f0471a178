using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// One colour's line on the board: it grows into the dots the player clicks and is cut back on
// a click into itself. A mix or jump controller has no colour (and is not live) until a line
// gives it one.
public class DotController : MonoBehaviour
{
    public GameController GCtrll;
    public List<GameObject> DotComplete;
    public LineRenderer mLineRenderer;
    public Image Dot_img;
    public GameObject DotImg;
    public bool ImColorMix, isJumper, isCopy, dontSetColor, activeEffectWin;

    public Color32 Red = new Color32(251, 68, 68, 255);
    public Color32 Green = new Color32(45, 235, 30, 255);
    public Color32 Blue = new Color32(25, 255, 252, 255);
    public Color32 Yellow = new Color32(252, 228, 69, 255);
    public Color32 Orange = new Color32(254, 124, 53, 255);
    public Color32 Pink = new Color32(255, 47, 213, 255);

    // The other end of a jump pair (both ends' controllers point at each other).
    [SerializeField]
    private DotController JumpPair;

    // Prefab name of a mix or jump controller, given back when it loses its colour.
    private string baseName;

    private bool Live => ColorOf(name) != null;

    void Update()
    {
        if (GCtrll == null) return;
        if (GCtrll.isReset)
        {
            GCtrll.isReset = false;
            foreach (DotController c in GCtrll.AllColor)
                c.ComeBackTo(c.DotComplete[0], true);
            GCtrll.Ktra = true;
        }
        // The first controller to run this frame settles the click for the whole board.
        if (GCtrll.isClick)
        {
            GCtrll.isClick = false;
            Settle(GCtrll.DotClick);
            GCtrll.replay = false;
            GCtrll.Ktra = true;
        }
        if (GCtrll.flag_Win && !activeEffectWin)
            activeEffectWin = true;
    }

    void LateUpdate()
    {
        Color32? colour = ColorOf(name);
        if (!dontSetColor && colour.HasValue)
        {
            mLineRenderer.startColor = mLineRenderer.endColor = colour.Value;
            if (Dot_img != null) Dot_img.color = colour.Value;
            Image own = GetComponent<Image>();
            if (own != null) own.color = colour.Value;
        }
        mLineRenderer.positionCount = DotComplete.Count;
        for (int i = 0; i < DotComplete.Count; i++)
            mLineRenderer.SetPosition(i, DotComplete[i].transform.position);
    }

    // The first live line that may grow into the dot does; else the live line holding it is cut
    // back to it. A replay only cuts back.
    void Settle(GameObject dot)
    {
        if (dot == null) return;
        if (!GCtrll.replay)
        {
            foreach (DotController c in GCtrll.AllColor)
                if (c.Live && c.TryExtend(dot)) return;
        }
        foreach (DotController c in GCtrll.AllColor)
        {
            if (c.Live && c.DotComplete.Contains(dot))
            {
                c.ComeBackTo(dot, !GCtrll.replay);
                return;
            }
        }
    }

    bool TryExtend(GameObject dot)
    {
        GameObject last = DotComplete[DotComplete.Count - 1];
        // A line that entered a jump end, a mix or its own colour-again start ends there.
        if (DotComplete.Count > 1 && Owner(last) != null) return false;
        var path = new List<GameObject>();
        if (!Walk(last, dot, path)) return false;
        foreach (GameObject d in path)
            Take(d);
        return true;
    }

    // Steps from one dot into the next; a slide dot goes on into its SlideTo in the same move.
    bool Walk(GameObject from, GameObject dot, List<GameObject> path)
    {
        if (dot == null || dot == from || GCtrll.KcThang <= 0f) return false;
        if (Vector3.Distance(from.transform.position, dot.transform.position) > 1.1f * GCtrll.KcThang) return false;
        if (!MayTake(dot, path)) return false;
        path.Add(dot);
        SlideDot slide = dot.GetComponent<SlideDot>();
        return slide == null || Walk(dot, slide.SlideTo, path);
    }

    bool MayTake(GameObject dot, List<GameObject> path)
    {
        if (dot.GetComponent<Button>() == null) return false;
        Image img = dot.GetComponent<Image>();
        if (img != null && !Same(img.color, Color.white) && !Same(img.color, ColorOf(name).Value)) return false;
        int used = Passes(dot) + path.FindAll(d => d == dot).Count;
        DotController owner = Owner(dot);
        if (owner == null) return used < Capacity(dot, null);
        if (owner.ImColorMix)
            return used == 0 || used == 1 && Mix(Entrant(dot, null).name, name) != null;
        if (owner.isJumper) return used == 0;
        return owner == this && dot.GetComponent<FixColor>() != null && used == 0;
    }

    // One pass into the dot: a jump end covers its pair and makes that end's controller live; the
    // second line into a mix makes the mix's controller live in the mixed colour.
    void Take(GameObject dot)
    {
        DotComplete.Add(dot);
        GCtrll.DotCount--;
        DotController owner = Owner(dot);
        if (owner != null && owner.isJumper && owner.JumpPair != null)
        {
            owner.JumpPair.TakeColour(name);
            GCtrll.DotCount--;
            SetTag(owner.JumpPair.DotComplete[0]);
        }
        else if (owner != null && owner.ImColorMix && Passes(dot) == 2)
        {
            owner.TakeColour(Mix(Entrant(dot, this).name, name));
        }
        SetTag(dot);
    }

    public void ComeBackTo(GameObject dot, bool sound)
    {
        int index = dot == DotComplete[0] ? 0 : DotComplete.LastIndexOf(dot);
        if (index >= 0)
        {
            while (DotComplete.Count > index + 1)
            {
                GameObject d = DotComplete[DotComplete.Count - 1];
                DotComplete.RemoveAt(DotComplete.Count - 1);
                GCtrll.DotCount++;
                DotController owner = Owner(d);
                if (owner != null && owner.isJumper && owner.JumpPair != null)
                {
                    owner.JumpPair.LoseColour();
                    GCtrll.DotCount++;
                    SetTag(owner.JumpPair.DotComplete[0]);
                }
                else if (owner != null && owner.ImColorMix && owner.Live)
                {
                    owner.LoseColour();
                }
                SetTag(d);
            }
        }
        if (sound)
            MusicAndSoundsController.instance.isSoundButton = true;
    }

    void TakeColour(string colourName)
    {
        if (baseName == null) baseName = name;
        name = colourName;
    }

    void LoseColour()
    {
        ComeBackTo(DotComplete[0], false);
        if (baseName != null) name = baseName;
    }

    // The controller whose line starts at the dot (colour start, mix or jump end), or null.
    DotController Owner(GameObject dot)
    {
        return GCtrll.AllColor.Find(c => c.DotComplete.Count > 0 && c.DotComplete[0] == dot);
    }

    // Passes the dot has taken: its places in live lines after their starts, and a jump end
    // whose own controller is live.
    int Passes(GameObject dot)
    {
        int n = 0;
        foreach (DotController c in GCtrll.AllColor)
        {
            if (!c.Live) continue;
            for (int i = 0; i < c.DotComplete.Count; i++)
                if (c.DotComplete[i] == dot && (i > 0 || c.isJumper)) n++;
        }
        return n;
    }

    int Capacity(GameObject dot, DotController owner)
    {
        if (owner != null) return owner.ImColorMix ? 2 : 1;
        return dot.name.IndexOf("Again") != -1 ? 2 : 1;
    }

    void SetTag(GameObject dot)
    {
        dot.tag = Passes(dot) >= Capacity(dot, Owner(dot)) ? "1" : "0";
    }

    // A live line other than skip that entered the mix dot.
    DotController Entrant(GameObject dot, DotController skip)
    {
        return GCtrll.AllColor.Find(c => c != skip && c.Live && c.DotComplete.IndexOf(dot) > 0);
    }

    Color32? ColorOf(string colourName)
    {
        switch (colourName.Trim())
        {
            case "Red": return Red;
            case "Green": return Green;
            case "Blue": return Blue;
            case "Yellow": return Yellow;
            case "Orange": return Orange;
            case "Pink": return Pink;
            default: return null;
        }
    }

    static string Mix(string a, string b)
    {
        switch (a.Trim() + "+" + b.Trim())
        {
            case "Red+Yellow": case "Yellow+Red": return "Orange ";
            case "Red+Blue": case "Blue+Red": return "Pink ";
            case "Blue+Yellow": case "Yellow+Blue": return "Green ";
            default: return null;
        }
    }

    static bool Same(Color a, Color b)
    {
        return System.Math.Abs(a.r - b.r) < 0.01f && System.Math.Abs(a.g - b.g) < 0.01f && System.Math.Abs(a.b - b.b) < 0.01f;
    }
}
