/*
 * Delegate types taking zero, one or three arguments, with Fire extensions that invoke them only
 * when not null. The delegate arrives as a parameter, so the check and the call see the same
 * instance.
 */
namespace EventExtensions
{
	public delegate void EventDelegate();
	public delegate void EventDelegate<T>(T arg);
	public delegate void EventDelegate<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);

	public static class EventExtensions
	{
		public static void Fire(this EventDelegate del)
		{
			if (del != null) del();
		}

		public static void Fire<T>(this EventDelegate<T> del, T arg)
		{
			if (del != null) del(arg);
		}

		public static void Fire<T1, T2, T3>(this EventDelegate<T1, T2, T3> del, T1 arg1, T2 arg2, T3 arg3)
		{
			if (del != null) del(arg1, arg2, arg3);
		}
	}
}
