using UnityEngine;

/// <summary>
/// Serializable lets Unity save and edit these public fields in the Inspector.
/// </summary>
[System.Serializable]
public class item {
    public int id;
    public string title;
    public string tieude;
    public string txtslKeo;
    public string txtslMax;
    public string txtLevel;
    public string txtCoin;
    public Sprite imageIcon;
}
