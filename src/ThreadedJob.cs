using System.Threading;

/// <summary>
/// Runs ThreadFunction and then OnFinished on a new foreground thread. Jobs share one lock, so
/// they run one after another and never write the same file at once.
/// </summary>
public abstract class ThreadedJob
{
	private static readonly object jobLock = new object();

	public void Start()
	{
		var thread = new Thread(Run);
		thread.IsBackground = false;
		thread.Start();
	}

	private void Run()
	{
		lock (jobLock)
		{
			ThreadFunction();
			OnFinished();
		}
	}

	protected abstract void ThreadFunction();

	protected abstract void OnFinished();
}
