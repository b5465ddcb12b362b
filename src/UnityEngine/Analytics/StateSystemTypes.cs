/*
 * Analytics state machine hooks: a subject that exposes a dispatcher and a data store, and
 * callbacks for data updates and for entering or exiting a state by id.
 */
namespace UnityEngine.Analytics
{
	public interface IStateSystemSubject
	{
		IFSMDispatcher dispatcher { get; set; }
		IDataStore dataStore { get; set; }
	}

	public delegate void OnDataUpdateHandler();

	public delegate void OnEnterStateHandler(string id);

	public delegate void OnExitStateHandler(string id);
}
