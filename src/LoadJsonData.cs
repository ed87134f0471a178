/*
 * Keeps one instance alive across scene loads that, on Start, parses the "BitMap" text resource as
 * JSON so callers can fetch an entry by section name and id.
 */
using LitJson;
using UnityEngine;


public class LoadJsonData : MonoBehaviour
{
    public static LoadJsonData instance;
    public bool isFirstPlay;
    JsonData TextData;
    string jsonString;
    TextAsset textAsset;
    private void Awake()
    {
        // A later copy, such as one from reloading the first scene, destroys itself so instance
        // keeps the original.
        if (instance != null)
            Destroy(gameObject);
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        LoadData();
    }

    void LoadData()
    {
        // Resources.Load 로 받아오는 방법.
        textAsset = Resources.Load("BitMap", typeof(TextAsset)) as TextAsset;
        jsonString = textAsset.text;
        TextData = JsonMapper.ToObject(jsonString);
    }

    public JsonData GetText(string type, string id)
    {
        // Scans the section in order, comparing each entry's "id" as text; the first match wins
        // and null means none matched.
        for (int i = 0; i < TextData[type].Count; i++)
        {
            if (TextData[type][i]["id"].ToString() == id)
            {
                return TextData[type][i];
            }
        }

        return null;

    }
}
