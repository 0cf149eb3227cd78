/*
 * Animation event receiver that plays a named sound effect when SoundManager exists.
 */
using UnityEngine;

public class PC_SelectCharacterEvent : MonoBehaviour
{
    public void AniEventPlaySound(string soundName)
    {
        if(SoundManager.instance != null)
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(soundName), 0);
    }
}
