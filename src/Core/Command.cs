using System;

namespace Core
{
	/// <summary>
	/// Execute runs StartCommand; the status given to OnCompleted goes to the caller's callback.
	/// </summary>
	public abstract class Command
	{
		public enum Status { Success }

		Action<Status> _onCompleted;

		public void Execute(Action<Status> onCompleted)
		{
			_onCompleted = onCompleted;
			StartCommand();
		}

		protected abstract void StartCommand();

		protected void OnCompleted(Status status)
		{
			_onCompleted?.Invoke(status);
		}
	}
}
