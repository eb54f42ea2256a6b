/*
 * Changes the object's scale every frame, up to 10 percent above and below 1.
 */
using UnityEngine;

public class rewardshake : MonoBehaviour
{
    private float timer;
    private float height = 0.1f;
    

    private void Update()
    {
        // timer grows by 10 per second, so one full pulse takes about 0.63 seconds (2π / 10).
        timer += Time.deltaTime * 10;
        transform.localScale = Vector3.one + Vector3.one * Mathf.Sin(timer) * height;
    }
}
