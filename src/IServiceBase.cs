/// <summary>
/// Lifecycle contract: parameterless Initialize, Start, Stop and OnDestroy calls.
/// </summary>
public interface IServiceBase
{
    void Initialize();

    void OnDestroy();

    void Start();

    void Stop();
}
