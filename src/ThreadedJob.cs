using System.Threading;

/// <summary>
/// Runs ThreadFunction on a worker thread after Start. The owner polls Update each frame: it
/// returns true once the work has finished, calling OnFinished on that call.
/// </summary>
public class ThreadedJob
{
	private volatile bool _bDone;
	private Thread _oThread;

	public virtual void Start()
	{
		_bDone = false;
		_oThread = new Thread(_run);
		_oThread.IsBackground = true;
		_oThread.Start();
	}

	public virtual bool Update()
	{
		if (_bDone) {
			OnFinished();
			return true;
		}
		return false;
	}

	protected virtual void ThreadFunction()
	{
	}

	protected virtual void OnFinished()
	{
	}

	private void _run()
	{
		ThreadFunction();
		_bDone = true;
	}
}
