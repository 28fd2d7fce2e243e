/*
 * A pooled one-shot sound player. PlayFx plays a clip and returns the object to the pool after the
 * clip's length has passed. A null clip sends the object back to the pool immediately.
 */
using UnityEngine;

public class SoundFxPlayProxy : MonoBehaviour
{
    private AudioSource mAudioPlayer;

    private void Awake()
    {
        mAudioPlayer = GetComponent<AudioSource>();
    }

    private void OnEnable()
    {
    }

    public void PlayFx(AudioClip _clip)
    {
        if (_clip != null)
        {
            mAudioPlayer.PlayOneShot(_clip);
            // The callback is looked up by its method name, so renaming OnFxPlayFinish stops the
            // object from ever returning to the pool.
            Invoke("OnFxPlayFinish", _clip.length);
        }
        else
        {
            GeneralUtils.CERecylseToPool(gameObject);
        }
    }

    private void OnFxPlayFinish()
    {
        mAudioPlayer.Stop();
        GeneralUtils.CERecylseToPool(gameObject);
    }
}
