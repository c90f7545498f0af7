/// <summary>
/// Callbacks for actor life events: dying, death, pause and resume, hits, crits, falling, and
/// enable or disable.
/// </summary>
public interface IActorHandler
{
	void OnDying();

	void OnDie();

	void OnPause();

	void OnResume();

	void OnHit();

	void SetBoss();

	void OnCrit();

	void OnFallDown();

	void Disable();

	void Enable();
}
