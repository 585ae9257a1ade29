using UnityEngine;

/// <summary>
/// check stays true while this object overlaps another collider, so a purchase dropped on another
/// object is discarded.
/// </summary>
public class CheckTrung : MonoBehaviour
{
    public int id;
    public int idSl;
    public bool check;
    int dem;

    void OnTriggerEnter2D(Collider2D target)
    {
        dem++;
        check = true;
    }
    void OnTriggerExit2D(Collider2D target)
    {
        dem--;
        check = dem > 0;
    }
}
