/*
 * Plays the button click sound for every UI action the shared UIActionHandler reports. It
 * subscribes to the handler's events in Start and removes them in OnDestroy.
 */
using UnityEngine;

public class UISoundHandler : MonoBehaviour
{


    private void Start()
    {
        Song.Unity.SingletonScript<UIActionHandler>.Instance.onHandleAction += this.OnHandleAction;
        Song.Unity.SingletonScript<UIActionHandler>.Instance.onPressed += this.OnPressed;
    }

    private void OnDestroy()
    {
        // The Unity object check skips unsubscribing when the handler instance is missing or
        // already destroyed.
        if (Song.Unity.SingletonScript<UIActionHandler>.Instance)
        {
            Song.Unity.SingletonScript<UIActionHandler>.Instance.onHandleAction -= this.OnHandleAction;
        }
        if (Song.Unity.SingletonScript<UIActionHandler>.Instance)
        {
            Song.Unity.SingletonScript<UIActionHandler>.Instance.onPressed -= this.OnPressed;
        }
    }

    private bool OnHandleAction(jalriNor.UI.UIAction uiAction, string actionValue, jalriNor.UI.UIEvent uiEvent)
    {
        // Every object name reaches the default branch, so all actions get the same sound.
        switch (uiEvent.gameObject.name)
        {
            default:
                SoundManager.Instance.PlaySound(SoundURL.FX_BUTTON, false);
                break;
        }
        return false;
    }

    private void OnPressed(GameObject go, bool pressed)
    {
    }
}
