using UnityEngine;

/// <summary>
/// A flying icon: id 2 flies to the experience bar, id 1 to the barn, any other to the storage
/// building, and it is destroyed on arrival.
/// </summary>
public class Bay : MonoBehaviour
{
    public int id;
    public float speed = 10;

    void Update()
    {
        Vector3 target;
        if (id == 2)
        {
            target = Level.instan.slider.transform.position;
        }
        else if (id == 1)
        {
            target = GameObject.Find("khochua").transform.position;
        }
        else
        {
            target = GameObject.Find("nhakho").transform.position;
        }
        transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, target) < 0.1f)
        {
            Destroy(gameObject);
        }
    }
}
