/*
 * Every helper goes through Obj, which creates the object, parents it and sets its active flag.
 * Txt and Tmp always make active objects, while Img passes its flag on. The GameObject overloads
 * only forward parent.transform.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// What the scene builders share: a named object under a parent, and the UI pieces on it, with blank art.
public static class Builder
{
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        // SetParent keeps the world position, so a new object stays at the world origin and its
        // local position becomes whatever puts it there.
        g.transform.SetParent(parent);
        // Objects created inactive still take components, but Unity runs their Awake only once
        // they are activated.
        g.SetActive(active);
        return g;
    }

    public static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        return Obj(name, parent.transform, active);
    }

    public static Text Txt(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Text Txt(string name, GameObject parent, string text = "")
    {
        return Txt(name, parent.transform, text);
    }

    public static TextMeshProUGUI Tmp(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI t = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, bool active = true)
    {
        Image i = Obj(name, parent, active).AddComponent<Image>();
        // The image gets a sprite created from the same name as its object.
        i.sprite = Sprite.Create(name);
        return i;
    }

    public static Image Img(string name, GameObject parent, bool active = true)
    {
        return Img(name, parent.transform, active);
    }
}
