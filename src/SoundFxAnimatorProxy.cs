/*
 * Plays a sound effect through SoundManger only while isWorking is true. The flag is hidden in the
 * Inspector and set from code.
 */
using UnityEngine;

public class SoundFxAnimatorProxy : MonoBehaviour
{
    [HideInInspector]
    public bool isWorking = true;

    public void PlaySoundFx(SoundManger.FX _fx)
    {
        if (isWorking)
        {
            SoundManger.instance.PlayFX(_fx);
        }
    }
}
