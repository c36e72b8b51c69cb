using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Serializable so that Unity can serialize the items array, where each entry pairs a key with its
/// text.
/// </summary>
[Serializable]
public class LocalizedTextModel
{
    public LocalizedTextItem[] items;
}

[Serializable]
public class LocalizedTextItem
{
    public string key;
    public string value;
}

public class MultiQuestionScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
