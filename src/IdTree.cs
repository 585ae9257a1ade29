/*
 * A static holder for the dragged seed's crop id and coin cost.
 */
using UnityEngine;

public class IdTree : MonoBehaviour
{
    public static IdTree instance;
    public int id;
    public int coin;
    private void Awake()
    {
        instance = this;
    }
}
