using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The food icon "thucan": shows the food of animal i (0 phoenix, 1 sheep, 2 slime, 3 dragon) and
/// makes its drag spawn that food.
/// </summary>
public class DialogLivestock : MonoBehaviour
{
    public static DialogLivestock instan;
    public Sprite[] food;
    public GameObject[] monan;

    void Awake()
    {
        instan = this;
    }
    public void imagefood(int i)
    {
        GetComponent<Image>().sprite = food[i];
        GetComponent<LiemDrag>().liem = monan[i];
    }
}
