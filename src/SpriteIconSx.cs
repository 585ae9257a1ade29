using UnityEngine;

public class SpriteIconSx : MonoBehaviour{
    public static SpriteIconSx instan;
    public Sprite[] sprite;
    /// <summary>
    /// Indexed by the slVatPham item ids Storage reads, 0 to 63.
    /// </summary>
    public Sprite[] item;
    public Sprite exp;  // ico ve luong tran va diem kinh nghiem
    void Awake()
    {
        instan = this;
    }
}
