using UnityEngine;

public class Prirator : MonoBehaviour
{
    public float _timer;
    void Start()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Unity calls Update only while this object is active.
        _timer += Time.deltaTime;
        if (_timer >= 10)
        {
            PlayPrirator();
        }
    }

    private void PlayPrirator()
    {
        gameObject.SetActive(true);
        // Restarting the count schedules the next call ten seconds later.
        _timer = 0;
    }
}
