/*
 * Wraps a four-step request/response state enum; ToString returns the current member's name.
 */
namespace NetworkCoreWS
{
	public class AsyncState
	{
		public enum StateType
		{
			RequestPending,
			RequestComplete,
			ResponsePending,
			ResponseComplete,
		}


		public AsyncState(StateType state) { State = state; }

		public StateType State { get; set; }

		public override string ToString()
		{
			return State.ToString();
		}

	}
}
