/// <summary>
/// Base of every service the data module creates. The data module calls Initialize once after
/// creating all services, and OnDestroy when it is destroyed.
/// </summary>
public abstract class ServiceBase : IServiceBase
{
    protected DataModule dataModule { get { return TeldatiaModuleManager.dataModule; } }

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
