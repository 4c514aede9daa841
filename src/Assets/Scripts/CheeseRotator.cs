using UnityEngine;

public class CheeseRotator : MonoBehaviour
{
	[SerializeField]
	private float speed = 4;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(30, 0, 0) * Time.deltaTime * speed);
    }
}
