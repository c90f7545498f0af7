using System;
using System.Collections;

/// <summary>
/// Base of every service the data module creates. The data module calls Initialize once after
/// creating all services, and OnDestroy when it is destroyed.
/// </summary>
public abstract class ServiceBase : IServiceBase
{
    protected DataModule dataModule { get { return TeldatiaModuleManager.dataModule; } }

    protected bool isResponse;

    /// <summary>
    /// Sends a request and waits for its answer; isResponse tells whether an answer has come since
    /// the last request was sent.
    /// </summary>
    protected IEnumerator Request<T>(object packet, Action<T> onResponse)
    {
        isResponse = false;
        yield return View.SendPacketAndWait<T>(packet, res =>
        {
            onResponse(res);
            isResponse = true;
        });
    }

    public virtual void Initialize()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Stop()
    {
    }
}
