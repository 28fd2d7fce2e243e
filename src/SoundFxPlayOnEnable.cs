/*
 * Plays the chosen sound effect every time the object is enabled, including its first activation.
 */
using UnityEngine;

public class SoundFxPlayOnEnable : MonoBehaviour
{
    public SoundManger.FX fx;
    
    private void OnEnable()
    {
        SoundManger.instance.PlayFX(fx);        
    }

    private void Start()
    {
        
    }

    private void Update()
    {
    }
}
