/// <summary>
/// Exposes a parameterless method that plays the click sound through SoundManager, so it can be
/// bound as a button callback.
/// </summary>
public class PlayOnClick : UnityEngine.MonoBehaviour {

    public void PlayClickSound()
    {
        SoundManager.manager.PlaySound(AudioEvent.Click);
    }
}
