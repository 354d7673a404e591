/*
 * A pooled bubble that hides itself once it is more than 1 unit above where it was when last
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BubbleScript7 : MonoBehaviour
{
    private Vector3 startPosition;

    void Start()
    {

    }

    void Update()
    {
        if (this.transform.position.y > (startPosition.y + 1f))
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        startPosition = transform.position;
    }
}
