/*
 * Deactivates its own GameObject as soon as none of the particle systems under it, collected once
 * at Start including inactive children, is still playing.
 */
using UnityEngine;

public class LotteryEffectCtr : MonoBehaviour
{

    public ParticleSystem[] partics;

    void Start()
    {
        partics = transform.GetComponentsInChildren<ParticleSystem>(true);
    }

    void Update()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        bool allFinished = true;
        for (int i = 0; i < partics.Length; i++)
        {
            if (partics[i].isPlaying)
            {
                allFinished = false;
            }
        }
        if (allFinished)
            gameObject.SetActive(false);
    }
}
