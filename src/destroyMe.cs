using UnityEngine;

public class destroyMe : MonoBehaviour
{
    // Update is called once per frame
    //If the time exceeds the lifeTime of the explosion, it is destroyed.
    private float timer;

    public float deathtimer = 10;

    void Update()
    {

        timer += Time.deltaTime;
        // Uses scaled delta time, so a time scale of 0 pauses the countdown.
        if (timer >= deathtimer)
        {
            Destroy(gameObject);
        }
    }
}
