using UnityEngine;

public class Prirator : MonoBehaviour
{
    public float _timer;
    void Start()
    {
        gameObject.SetActive(false);
        // Invoke still fires on the inactive object; Update takes over once it is shown.
        Invoke("PlayPrirator", 10);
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
