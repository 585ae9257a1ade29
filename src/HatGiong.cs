/*
 * Growth-stage sprite arrays indexed by crop id, reached through a static instance.
 */
using UnityEngine;

public class HatGiong : MonoBehaviour
{
    public static HatGiong instance;
    public Sprite[] cay1;
    public Sprite[] cay2;
    public Sprite[] cay3;
    public Sprite[] cay4;
    public Sprite[] prebuild;
    private void Awake()
    {
        instance =this;
    }
    
}
