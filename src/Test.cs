using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The tutorial hand on the menu: it plays the demo board, lets the board reset, and plays again.
public class Test : MonoBehaviour
{
    public static Test instance;

    public bool isStop;

    [SerializeField]
    private GameController GCtrll;

    [SerializeField]
    private List<GameObject> Dots;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(Play());
    }

    void Update()
    {
        if (GameSetting.instance.flag_destroyTutorial)
        {
            GameSetting.instance.flag_destroyTutorial = false;
            Destroy(gameObject);
        }
    }

    IEnumerator Play()
    {
        // The board knows how far neighbours stand only after its first 0.6 s.
        yield return new WaitWhile(() => GCtrll.KcThang <= 0f);
        while (true)
        {
            foreach (GameObject dot in Dots)
            {
                yield return new WaitForSeconds(0.5f);
                yield return new WaitWhile(() => isStop || !TouchPos.instance.isTutorial);
                EventSystem.current.SetSelectedGameObject(dot);
                dot.GetComponent<Button>().onClick.Invoke();
            }
            yield return new WaitForSeconds(1f);
            GameSetting.instance.isMoved = true;
            yield return new WaitWhile(() => GCtrll.flag_Win || GCtrll.AllColor.Exists(c => c.DotComplete.Count != 1));
        }
    }
}
