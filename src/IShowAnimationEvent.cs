/*
 * Provides named event handlers for an animation, but only OnPlaySound has a body; calls to every
 * other handler return at once. OnPlaySound forwards its id to the audio module's PlaySE, gated by
 * the IsMute field.
 */
using UnityEngine;

public class IShowAnimationEvent : IAnimationEvent
{
    /// <summary>
    /// Defaults to true, so sounds stay silent until this is cleared, for example in the Inspector.
    /// </summary>
    public bool IsMute = true;

    private void NotifyActiveGameObject(string name)
    {
    }

    private void OnSummon(string name)
    {
    }

    private void OnSummonFromAB(string assetId)
    {
    }

    private void OnPlayFromAsset(string assetId)
    {
    }

    private void OnSummonEffect(string assetId)
    {
    }

    private void OnAddInvincible()
    {
    }

    private void OnRemoveInvincible()
    {
    }

    private void OnPlayFOVAnimation()
    {
    }

    private void OnStartMainCamera()
    {
    }

    private void OnDropLoots()
    {
    }

    private void OnSetTimeScaleOne()
    {
    }

    private void OnPlaySound(string id)
    {
        if (IsMute)
            return;
        TeldatiaModuleManager.audioMoule.PlaySE(id);
    }
}
